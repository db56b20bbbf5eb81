using System.ComponentModel;

namespace puzzle_generator
{
    /// <summary>
    /// A display name whose text is the strings resource of the given key.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        public override string DisplayName
        {
            get { return strings.ResourceManager.GetString(DisplayNameValue, strings.Culture); }
        }
    }
}
