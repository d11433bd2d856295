<?xml version="1.0" encoding="utf-8"?>
<!-- The shell's style library (appSetting style-library): no styles of its own yet, the controls keep their defaults. -->
<styleLibrary />
