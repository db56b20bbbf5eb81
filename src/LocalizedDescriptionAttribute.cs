using System.ComponentModel;

namespace puzzle_generator
{
    /// <summary>
    /// A description whose text is the strings resource of the given key.
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        public override string Description
        {
            get { return strings.ResourceManager.GetString(DescriptionValue, strings.Culture); }
        }
    }
}
