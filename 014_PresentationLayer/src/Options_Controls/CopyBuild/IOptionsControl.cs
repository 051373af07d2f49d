namespace PresentationLayer.Options_Controls.CopyBuild
{
    /// <summary>
    /// Options controls implement Save, which returns a bool, and Cancel.
    /// </summary>
    internal interface IOptionsControl
    {
        bool Save();

        void Cancel();
    }
}
