/*
 * Turns a free-text location query into a GeoPoint by asking a configurable web service.
 * WebServiceBasedGeoDecoder normalises the query, formats it into the URL, reads the whole
 * response as text and passes it to ParseResponse. Each subclass reads the coordinates from CSV
 * fields, from an XML element's text or from named regex groups. Unusable settings, empty queries,
 * missing responses and unparsable values all yield null.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.MathLib;

namespace RalleLor.Gis
{
    /// <summary>
    /// Every query yields null; Instance holds no state, so one object serves all callers.
    /// </summary>
    public class EmptyGeoDecoder : IGeoDecoder
    {
        public static EmptyGeoDecoder Instance = new EmptyGeoDecoder();
        #region IGeoDecoder Members

        public GeoPoint FindLocation(string locationSearchString)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// parameters is a composite format string whose {0} receives the escaped query, so any literal
    /// braces in it must be doubled for string.Format.
    /// </summary>
    public abstract class WebServiceBasedGeoDecoder : IGeoDecoder
    {
        readonly string baseUrl;
        readonly string parameters;
        readonly string userAgent;

        public WebServiceBasedGeoDecoder(string baseUrl, string parameters, string userAgent)
        {
            this.baseUrl = baseUrl;
            this.parameters = parameters;
            this.userAgent = userAgent;
        }

        /// <summary>
        /// Collapses each run of spaces to a single space, then turns spaces into '+'. Example:
        /// "Main   St  5" becomes "Main St 5" and then "Main+St+5". Other characters that are not
        /// safe in a URL are percent-encoded.
        /// </summary>
        string GetUrl(string locationSearchString)
        {
            int prevLength = locationSearchString.Length;
            // One Replace pass only shortens each run: four spaces become two, and the next pass
            // makes them one. The loop stops once a pass leaves the length unchanged.
            while (true)
            {
                locationSearchString = locationSearchString.Replace("  ", " ");
                if (locationSearchString.Length == prevLength) break;
                prevLength = locationSearchString.Length;
            }
            locationSearchString = Uri.EscapeDataString(locationSearchString).Replace("%20", "+");
            return baseUrl + string.Format(parameters, locationSearchString);
        }

        #region IGeoDecoder Members
        /// <summary>
        /// A null, empty or all-whitespace query returns null before any request is made, and so
        /// does a null stream. Disposing the reader also closes the stream.
        /// </summary>
        public virtual GeoPoint FindLocation(string locationSearchString)
        {
            if (String.IsNullOrEmpty(locationSearchString)) return null;
            locationSearchString = locationSearchString.Trim();
            if (string.IsNullOrEmpty(locationSearchString)) return null;

            RalleLor.TileEngine.WebUriStreamCreator webUriStreamCreator = new RalleLor.TileEngine.WebUriStreamCreator(GetUrl(locationSearchString), userAgent);
            Stream stream = webUriStreamCreator.CreateStream();
            if (stream == null) return null;
            string response;
            using (StreamReader sr = new StreamReader(stream))
            {
                response = sr.ReadToEnd();
            }
            return ParseResponse(response);
        }
        #endregion

        protected internal abstract GeoPoint ParseResponse(string response);
    }

    /// <summary>
    /// Reads latitude and longitude from fixed comma-separated positions. A negative position
    /// disables the decoder, so FindLocation returns null without contacting the service.
    /// </summary>
    public class WebServiceBasedCsvGeoDecoder : WebServiceBasedGeoDecoder
    {
        readonly int latitudeIndex;
        readonly int longitudeIndex;

        public WebServiceBasedCsvGeoDecoder(string baseUrl, string parameters, string userAgent, 
            int latitudeIndex, int longitudeIndex)
            : base(baseUrl, parameters, userAgent)
        {
            this.latitudeIndex = latitudeIndex;
            this.longitudeIndex = longitudeIndex;
        }

        public override GeoPoint FindLocation(string locationSearchString)
        {
            if (latitudeIndex < 0 || longitudeIndex < 0) return null;
            return base.FindLocation(locationSearchString);
        }

        protected internal override GeoPoint ParseResponse(string response)
        {
            string[] tokens = response.Split(',');
            return ParseResponse(tokens, latitudeIndex, longitudeIndex);
        }

        /// <summary>
        /// Only indices at or beyond the token count are checked here; the FindLocation overrides
        /// reject negative ones first. NumberStyles.Float accepts surrounding whitespace, a sign
        /// and an exponent, but not thousands separators. Example: tokens 200, 4, 52.5, 13.4 with
        /// indices 2 and 3 give (52.5, 13.4).
        /// </summary>
        internal static GeoPoint ParseResponse(string[] tokens, int latitudeIndex, int longitudeIndex)
        {
            if (latitudeIndex >= tokens.Length) return null;
            if (longitudeIndex >= tokens.Length) return null;
            double lat;
            if (!Double.TryParse(tokens[latitudeIndex], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)) return null;
            double lon;
            if (!Double.TryParse(tokens[longitudeIndex], NumberStyles.Float, CultureInfo.InvariantCulture, out lon)) return null;
            return new GeoPoint(lat, lon);
        }
    }

    public class WebServiceBasedXmlGeoDecoder : WebServiceBasedGeoDecoder
    {
        readonly int latitudeIndex;
        readonly int longitudeIndex;
        readonly string nodeName;

        public WebServiceBasedXmlGeoDecoder(string baseUrl, string parameters, string userAgent,
            int latitudeIndex, int longitudeIndex, string nodeName)
            : base(baseUrl, parameters, userAgent)
        {
            this.nodeName = nodeName;
            this.latitudeIndex = latitudeIndex;
            this.longitudeIndex = longitudeIndex;
        }

        public override GeoPoint FindLocation(string locationSearchString)
        {
            if (latitudeIndex < 0 || longitudeIndex < 0 || String.IsNullOrEmpty(nodeName)) return null;
            return base.FindLocation(locationSearchString);
        }

        protected internal override GeoPoint ParseResponse(string response)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // Without a resolver, external DTDs or entities named in the response are not
                // fetched.
                document.XmlResolver = null;
                document.LoadXml(response);
                return ParseResponseCore(document);
            }
            catch
            {
                // Malformed XML or any other exception while parsing yields null.
                return null;
            }
        }

        protected internal virtual GeoPoint ParseResponseCore(XmlDocument document)
        {
            XmlNodeList nodeList = document.GetElementsByTagName(nodeName);
            if (nodeList == null || nodeList.Count <= 0) return null;
            string innerText = nodeList[0].InnerText;
            if (String.IsNullOrEmpty(innerText)) return null;
            // Adjacent separators leave empty fields that still count as positions. "52.5, 13.4"
            // splits into 52.5, an empty field and 13.4, so longitude is at index 2.
            string[] tokens = innerText.Split(',',' ');
            return WebServiceBasedCsvGeoDecoder.ParseResponse(tokens, latitudeIndex, longitudeIndex);
        }
    }

    public class WebServiceBasedRegexGeoDecoder : WebServiceBasedGeoDecoder
    {
        readonly string latitudeRegexPattern;
        readonly string longitudeRegexPattern;

        public WebServiceBasedRegexGeoDecoder(string baseUrl, string parameters, string userAgent, string latitudeRegexPattern, 
            string longitudeRegexPattern)
            : base(baseUrl, parameters, userAgent)
        {
            this.longitudeRegexPattern = longitudeRegexPattern;
            this.latitudeRegexPattern = latitudeRegexPattern;
        }

        public override GeoPoint FindLocation(string locationSearchString)
        {
            if (String.IsNullOrEmpty(latitudeRegexPattern) || String.IsNullOrEmpty(longitudeRegexPattern)) return null;
            return base.FindLocation(locationSearchString);
        }

        protected internal override GeoPoint ParseResponse(string response)
        {
            try
            {
                return ParseResponseCore(response);
            }
            catch
            {
                // Also covers an invalid pattern, which makes the Regex constructor throw.
                return null;
            }
        }

        protected internal virtual GeoPoint ParseResponseCore(string response)
        {
            double? latitude = ParseResponseDouble(response, latitudeRegexPattern);
            if (!latitude.HasValue) return null;
            double? longitude = ParseResponseDouble(response, longitudeRegexPattern);
            if (!longitude.HasValue) return null;
            return new GeoPoint(latitude.Value, longitude.Value);
        }

        /// <summary>
        /// The pattern must define a group named value. With no match, or no such group, the
        /// group's Value is empty and TryParse fails, giving null. Example:
        /// lat="(?&lt;value&gt;[-0-9.]+)" applied to lat="52.5" gives 52.5.
        /// </summary>
        protected internal double? ParseResponseDouble(string response, string pattern)
        {
            Regex regex = new Regex(pattern);
            Match match = regex.Match(response);
            if (match == null) return null;
            if (match.Groups.Count <= 0) return null;
            string innerText = match.Groups["value"].Value;
            double res;
            if (Double.TryParse(innerText, NumberStyles.Float, CultureInfo.InvariantCulture, out res)) return res;
            return null;
        }
    }
}
