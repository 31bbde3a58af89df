// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: one value of a node's PropertyCollection.
namespace Lassalle.Flow
{
    public class ItemProperty
    {
        public object Value { get; set; }
    }
}
