/*
 * Interface for a JSON helper: Parse turns text into an opaque node object, and the Extract
 * methods read a named key from such a node as a string, as raw JSON text, as a nested node or as
 * a list. Each Extract method takes an isOptional flag, and every parameter is marked [In] for
 * interop.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation.Metadata;
using System.Runtime.InteropServices;

namespace FenreVio.Shared
{
    [Version(0x065D0002)]
    [Windows.Foundation.Metadata.Guid(2753464411, 53497, 23274, 81, 104, 111, 190, 68, 130, 100, 178)]
    public interface IJSONWrapper
    {
        object Parse([In] string jsonData);

        string ExtractStringPropertyValue([In]object jsonNode, [In]string keyName, [In]bool isOptional);

        string ExtractNamedJsonAsString([In]object jsonNode, [In]string keyName, [In]bool isOptional);

        object ExtractNamedJsonObject([In]object jsonNode, [In]string keyName, [In]bool isOptional);

        IList<object> ExtractNamedJsonArray([In]object jsonNode, [In]string keyName, [In]bool isOptional);
    }
}
