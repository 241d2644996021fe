/*
 * Product names of the supported hardware, grouped by feature.
 */
namespace Utility
{
    public static class ProductHardware
    {
        public static class CodedLightInjector
        {
            public const string ProductName = "Coded Light Injector 2019CP2";
        }
    }
}
