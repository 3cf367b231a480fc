/*
 * Holds one set of contact details as compile-time string constants, grouped in a nested struct so
 * they are read without creating any instance.
 */
namespace SytaNor.Models
{
    public class Contact
    {
        public struct HerrBranovia {
            public const string Name = "Herr Max Mustermann";
            public const string PhoneNr = "+490000000000";
            public const string EmailAddress = "mustermann.m@contact.example";
            public const string WhatsApp = "+490000000000";
            public const string TelegramNickname = "M_Mustermann";
        }
    }
}
