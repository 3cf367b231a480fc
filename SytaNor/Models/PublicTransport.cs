/*
 * Builds a journey-planner link for one of two fixed destinations and one of two transport
 * operators. The destination comes from a location stored earlier through setLocation.
 */
namespace SytaNor.Models
{
    public static class PublicTransport
    {
        public enum Locations { WarschauerStr, KrampnitzerWeg}
        public enum Operator { BerlinerVerkehrsbetrieben, DeutscheBahn}
        /// <summary>
        /// Shared static state. If setLocation is never called, it keeps the default 0 and
        /// getRouteURL uses the first destination.
        /// </summary>
        private static int _location;

        public static void setLocation(int location)
        {
            _location = location;
        }

        /// <summary>
        /// 0 selects the BVG link and 1 the DB link, matching the order of Operator. Any pair other
        /// than 0 or 1 for both values falls through to the fixed fallback link.
        /// </summary>
        public static string getRouteURL(int publicTransport)
        {
            //1. Ankunftsort (erster Standort)
            if (publicTransport == 1 && _location == 0) { return "https://mobile.bahn.de/bin/mobil/query.exe/dox?Z=Musterstr.+%28S%2BU%29%2C+Berlin"; }
            if (publicTransport == 0 && _location == 0) { return "https://www.bvg.de/de/verbindungen/verbindungssuche?Z=S%2BU+Musterstr.+%28Berlin%29"; }
            //2. Ankunftsort (zweiter Standort)
            if (publicTransport == 1 && _location == 1) { return "https://mobile.bahn.de/bin/mobil/query.exe/dox?Z=Beispielweg%2FProbestr.%2C+Berlin"; }
            if (publicTransport == 0 && _location == 1) { return "https://www.bvg.de/de/verbindungen/verbindungssuche?Z=Beispielweg%2FProbestr.+%28Berlin%29"; }
            
            return "https://Entweder_Ort_Und-Oder_Verkehrsmittelbetreiber_Nicht_Gefunden_Bitte_Entwickler_Kontaktieren.de";
        }
    }

}
