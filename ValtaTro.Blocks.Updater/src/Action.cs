/*
 * Parameterless delegate used for cancel actions and event-raising closures.
 */
namespace ValtaTro.Blocks.Updater
{
    public delegate void Action();
}
