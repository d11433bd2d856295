namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Handler for the change of an option
    /// </summary>
    /// <param name="sender">Source</param>
    /// <param name="e">Options event arguments</param>
    public delegate void ChangeOptionEventHandler(object sender, OptionsDataContextEventArgs e);
}
