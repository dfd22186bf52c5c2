using System;
using Windows.Data.Json;

namespace FenreVio.Shared
{
    /// <summary>
    /// Each method takes a node returned by Parse, or a node from an earlier extraction.
    /// </summary>
    [global::Windows.Foundation.Metadata.Guid(2753464411, 53497, 23274, 81, 104, 111, 190, 68, 130, 100, 178)]
    [global::Windows.Foundation.Metadata.Version(103612417)]
    public interface IJSONWrapper
    {
		String ExtractNamedJsonAsString([System.Runtime.InteropServices.In] Object jsonNode, [System.Runtime.InteropServices.In] String keyName, [System.Runtime.InteropServices.In] Boolean isOptional);
	    Object ExtractNamedJsonObject([System.Runtime.InteropServices.In] Object jsonNode, [System.Runtime.InteropServices.In] String keyName, [System.Runtime.InteropServices.In] Boolean isOptional);
	    String ExtractStringPropertyValue([System.Runtime.InteropServices.In] Object jsonNode, [System.Runtime.InteropServices.In] String keyName, [System.Runtime.InteropServices.In] Boolean isOptional);
	    Object Parse([System.Runtime.InteropServices.In] String jsonData);
	}
}
