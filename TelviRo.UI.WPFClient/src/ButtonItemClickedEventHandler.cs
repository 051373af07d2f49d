namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// A <see cref="Delegate"/> to handle <see cref="ButtonItemClickedEventArgs"/>.
    /// </summary>
    public delegate void ButtonItemClickedEventHandler(
        object sender,
        ButtonItemClickedEventArgs e);
}
