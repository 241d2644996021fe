/*
 * Maps numeric text ids to the plug-in's fixed English strings, with one case per id.
 */
using System;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// The plug-in's texts by id.
    /// </summary>
    internal static class StringLookup
    {
        public static string fl(int id)
        {
            switch (id)
            {
                case 9867:
                    return "The view model is not a view model of the coded light injector.";
                case 10048:
                    return "Extended";
                case 10050:
                    return "6 bytes";
                case 10056:
                    return "1 byte";
                case 10060:
                    return "5 bytes";
                case 10062:
                    return "3 bytes";
                case 10184:
                    return "FeatureCodedLightInjector_ConfigurationOutOfRange";
                default:
                    // An id without a case throws ArgumentOutOfRangeException that names the id
                    // parameter, so each new text needs its own case here.
                    throw new ArgumentOutOfRangeException("id");
            }
        }
    }
}
