// Stand-in for the licence check. The real algorithm that validates a registration name and
// serial number is not part of this code, so this class keeps what it is given and always
// answers that the registration is not valid: the program runs as an unregistered copy.
namespace puzzle_generator
{
    public class Registration
    {
        private readonly string name;
        private readonly string serialNumber;

        public Registration(string name, string serialNumber)
        {
            this.name = name;
            this.serialNumber = serialNumber;
        }

        public bool Valid
        {
            get { return false; }
        }
    }
}
