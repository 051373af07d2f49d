/*
 * Defines three policy names as string constants, so code can share one spelling of each.
 */
namespace TelviRo.Business.Entities.StringKeys
{
    public static class Policies
    {
        public const string UpdatePolicy = "Update Policy";
        public const string UIPolicy = "UI Policy";
        public const string BusinessLogicPolicy = "Business Logic Policy";
    }
}
