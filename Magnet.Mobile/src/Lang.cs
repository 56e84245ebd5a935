/*
 * Holds localized UI text read from an XML file embedded in the assembly and picks the entry that
 * fits the current thread's culture. The first read of LanguageDict parses the file into a
 * dictionary that maps each key name to its per-language entries, and later reads reuse it. Get
 * looks up a key's name in that dictionary and checks the language against SupportedLanguages. It
 * falls back to English when the chosen language's text is blank, and returns marker strings when
 * a key or language entry is absent.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using System.Linq;
using System;

namespace Magnet.Mobile
{
    /// <summary>
    /// One translation of a key: a language code from the XML "lang" attribute and the element's
    /// inner text.
    /// </summary>
    public class LangKeyDTO
    {
        public string Language { get; set; }
        public string Value { get; set; }
    }

    public class Lang
    {
        private static Dictionary<string, List<LangKeyDTO>> _languageDict;

        /// <summary>
        /// A new list is built on each read, so a caller that changes the returned list does not
        /// change later results.
        /// </summary>
        public static List<string> SupportedLanguages {
            get { return new List<string>()
            {
                "en",
                "tr",
                "de",
                "nl",
                "ro",
                "ar",
                "it",
                "fr",
                "es"
            }; 
            }
        }

        public static Dictionary<string, List<LangKeyDTO>> LanguageDict
        {
            get
            {
                // The file is parsed only on the first read; after that the cached dictionary is
                // returned as is.
                if (_languageDict == null)
                {
                    _languageDict = new Dictionary<string, List<LangKeyDTO>>(); ;

                    var assembly = IntrospectionExtensions.GetTypeInfo(typeof(Lang)).Assembly;
                    StreamReader reader = new StreamReader(assembly.GetManifestResourceStream("Magnet.Mobile.Assets.Localization.Default.xml"), Encoding.UTF8);

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(reader.ReadToEnd());

                    // Only "key" elements directly under the root "resources" element are read,
                    // and each must carry a "name" attribute.
                    XmlNodeList keyNodes = xmlDoc.SelectNodes("/resources/key");
                    foreach (XmlNode node in keyNodes)
                    {
                        string key = node.Attributes["name"].Value;
                        List<LangKeyDTO> langKey = new List<LangKeyDTO>();

                        // Every child of a key element becomes one entry and must carry a "lang"
                        // attribute; its inner text is the translated value.
                        foreach (XmlNode subNode in node.ChildNodes)
                        {
                            var testItem = new LangKeyDTO() { Language = subNode.Attributes["lang"].Value, Value = subNode.InnerText };
                            langKey.Add(testItem);
                        }

                        // Add throws on a repeated name, so each key name may appear only once in
                        // the file.
                        _languageDict.Add(key, langKey);
                    }
                }
                return _languageDict;
            }
        }

        public static string Get(LangKey textKey)
        {
            // The language of the culture is matched, so "de-AT" reads the "de" texts.
            string lang = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToLowerInvariant();

            // The lookup uses the name that textKey.ToString() gives, so it must match a "name"
            // attribute in the file.
            if (Lang.LanguageDict.ContainsKey(textKey.ToString()))
            {
                if (SupportedLanguages.Contains(lang))
                {
                    // SingleOrDefault throws if a key holds two entries for the same language.
                    // With culture "tr-TR", lang is "tr", and a non-blank "tr" entry is returned
                    // as is.
                    var itm = LanguageDict[textKey.ToString()].SingleOrDefault(x => x.Language.ToLowerInvariant() == lang);

                    if (itm != null && !String.IsNullOrWhiteSpace(itm.Value))
                    {
                        return itm.Value;
                    }
                    else if (itm != null && String.IsNullOrWhiteSpace(itm.Value))
                    {
                        var defaultItm = LanguageDict[textKey.ToString()].SingleOrDefault(x => x.Language.ToLowerInvariant() == "en");
                        if (String.IsNullOrWhiteSpace(defaultItm?.Value))
                        {
                            return textKey.ToString();
                        }
                        return defaultItm.Value;
                    }

                    // Reached only when the key has no entry at all for this supported language.
                    return "MISSING_LANG_VALUE";
                }

                return "UNSUPPORTED_LANGUAGE";
            }

            return "MISSING_LANG";
        }
    }
}
