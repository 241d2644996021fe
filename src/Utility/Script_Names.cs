/*
 * Script names by feature; only the coded light injector has one here.
 */
namespace Utility
{
    public static class Script_Names
    {
        public const string CodedLightInjector = "2019CP2_CodedLightInjector";
    }
}
