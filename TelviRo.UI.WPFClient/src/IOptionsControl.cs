/*
 * Defines an options control contract with a Save returning bool and a Cancel.
 */
namespace TelviRo.UI.WPFClient
{
    internal interface IOptionsControl
    {
        bool Save();

        void Cancel();
    }
}
