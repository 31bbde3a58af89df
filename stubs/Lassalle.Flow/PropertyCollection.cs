// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: named values attached to a node.
using System.Collections.Generic;

namespace Lassalle.Flow
{
    public class PropertyCollection
    {
        private Dictionary<string, ItemProperty> _properties = new Dictionary<string, ItemProperty>();

        /// <summary>
        /// Returns the property of that name, creating an empty one on first use.
        /// </summary>
        public ItemProperty this[string key]
        {
            get
            {
                ItemProperty property;
                if (!_properties.TryGetValue(key, out property))
                {
                    property = new ItemProperty();
                    _properties.Add(key, property);
                }
                return property;
            }
        }
    }
}
