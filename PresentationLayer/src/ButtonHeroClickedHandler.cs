namespace PresentationLayer
{
    /// <summary>
    /// A <see cref="Delegate"/> to handle <see cref="ButtonHeroClickedEventArgs"/>.
    /// </summary>
    public delegate void ButtonHeroClickedHandler(
        object sender,
        ButtonHeroClickedEventArgs e);
}
