// Stand-in for the Windows Runtime: the Windows.Foundation delegate and the metadata attributes
// that the library's runtime-class declarations carry. Off Windows the attributes only mark the
// types; nothing reads them.
namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Foundation.Metadata
{
    public sealed class VersionAttribute : global::System.Attribute
    {
        public VersionAttribute(uint version)
        {
        }
    }

    public sealed class ActivatableAttribute : global::System.Attribute
    {
        public ActivatableAttribute(uint version)
        {
        }
    }

    public sealed class GuidAttribute : global::System.Attribute
    {
        public GuidAttribute(uint a, ushort b, ushort c, byte d, byte e, byte f, byte g, byte h, byte i, byte j, byte k)
        {
        }
    }

    public sealed class ExclusiveToAttribute : global::System.Attribute
    {
        public ExclusiveToAttribute(global::System.Type typeName)
        {
        }
    }

    public sealed class StaticAttribute : global::System.Attribute
    {
        public StaticAttribute(global::System.Type type, uint version)
        {
        }
    }
}
