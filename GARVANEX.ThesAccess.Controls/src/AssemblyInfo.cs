using System.Reflection;
using System.Runtime.CompilerServices;
//
// Общие сведения об этой сборке предоставляются следующим набором 
// атрибутов. Изменение значений этих атрибутов позволяет изменить 
// информацию, связанную со сборкой.
//
[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Sample Vendor")]
[assembly: AssemblyProduct("GARVANEX.ThesAccess.Controls")]
[assembly: AssemblyCopyright("Copyright © Sample Vendor 2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
//
// Сведения о версии сборки, состоящие из следующих четырех значений: 
//
//      Основной номер версии
//      Дополнительный номер версии 
//      Номер построения
//      Редакция
//
[assembly: AssemblyVersion("2.3.0.0")]
[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyKeyName("")]
