/*
 * Provides dialog texts in two languages. IMessage lists the title, message and answer strings,
 * and EN supplies English defaults but leaves five messages abstract. DE fills in those five and
 * translates most of the rest. Because EN cannot be created, DE is the only type here that can be
 * instantiated and held as IMessage or EN.
 */
namespace SytaNor.Models
{
    /// <summary>
    /// Internal contract naming every string a dialog can ask for: two titles, eight messages and
    /// six button answers.
    /// </summary>
    internal interface IMessage
    {
        string Title_NoAppFound { get; }
        string Title_Redirect { get; }

        string Message_NotFoundBrowserApp { get; }
        string Message_NotFoundMapsApp { get; }
        string Message_NotFoundEmailApp { get; }
        string Message_NotFoundSmsApp { get; }
        string Message_NotFoundPhoneApp { get; }
        string Message_NotFoundWhatsApp_AlternateSMS { get; }
        string Message_Redirect_OfficialWebsite { get; }
        string Message_Redirect_Choice_BvgDb { get; }

        string Answer_Yes { get; }
        string Answer_No { get; }
        string Answer_Ok { get; }
        string Answer_Cancel { get; }
        string Answer_BVG { get; }
        string Answer_DB { get; }
    }

    /// <summary>
    /// Abstract because the maps, email, SMS, phone and BVG/DB choice messages have no English
    /// text, so any concrete language class has to supply all five.
    /// </summary>
    public abstract class EN : IMessage
    {
        public virtual string Title_NoAppFound => "No App gefunden";
        public virtual string Title_Redirect => "Redirection";
        public virtual string Message_NotFoundBrowserApp => "We wasn't able to find an app for browsing links.";
        /// <summary>
        /// These abstract members fulfil the interface in EN while leaving the text to a subclass.
        /// </summary>
        public abstract string Message_NotFoundMapsApp { get; }
        public abstract string Message_NotFoundEmailApp { get; }
        public abstract string Message_NotFoundSmsApp { get; }
        public abstract string Message_NotFoundPhoneApp { get; }
        public virtual string Message_NotFoundWhatsApp_AlternateSMS => "Whatsapp couldn't be found. Do you want to write instead a SMS?";
        public virtual string Message_Redirect_OfficialWebsite => "You will be redirected to our official RALRINOR Website.";
        public abstract string Message_Redirect_Choice_BvgDb { get; }
        public virtual string Answer_Yes => "Yes";
        public virtual string Answer_No => "No";
        public virtual string Answer_Ok => "Okay";
        public virtual string Answer_Cancel => "Cancel";
        /// <summary>
        /// Operator names are the same in every language, so they live only here as virtual
        /// defaults.
        /// </summary>
        public virtual string Answer_BVG => "BVG";
        public virtual string Answer_DB => "DB";
    }

    /// <summary>
    /// Overrides all five abstract members and every virtual one except Answer_BVG and Answer_DB,
    /// which it inherits unchanged from EN.
    /// </summary>
    public class DE : EN, IMessage
    {
        public override string Title_NoAppFound => "Keine App gefunden";
        public override string Title_Redirect => "Weiterleitung";
        public override string Message_NotFoundBrowserApp => "Wir bitten um Entschuldigung. Eine Browser App konnte nicht gefunden werden.";
        public override string Message_NotFoundMapsApp => "Wir bitten um Entschuldigung. Eine Maps App konnte nicht gefunden werden.";
        public override string Message_NotFoundEmailApp => "Wir bitten um Entschuldigung. Eine Email App konnte nicht gefunden werden.";
        public override string Message_NotFoundSmsApp => "Wir bitten um Entschuldigung. Die SMS App konnte nicht gefunden werden.";
        public override string Message_NotFoundPhoneApp => "Wir bitten um Entschuldigung. Eine Telefon App konnte nicht gefunden werden.";
        public override string Message_NotFoundWhatsApp_AlternateSMS => "Whatsapp konnte nicht gefunden werden. Stattdessen SMS schreiben?";
        public override string Message_Redirect_OfficialWebsite => "Sie werden auf die Offizielle RALRINOR Webseite weitergeleitet.";
        /// <summary>
        /// The only place this message gets a text; another language class would have to provide
        /// its own.
        /// </summary>
        public override string Message_Redirect_Choice_BvgDb => "Sie werden auf die Webseite der offiziellen Betreiber der Öffentlichen Verkehrsmittel weitergeleitet. Welchen Betreiber möchten Sie auswählen?";
        public override string Answer_Yes => "Ja";
        public override string Answer_No => "Nein";
        /// <summary>
        /// Returns the same text as EN, so this override does not change what callers see.
        /// </summary>
        public override string Answer_Ok => "Okay";
        public override string Answer_Cancel => "Abbrechen";
    }
}
