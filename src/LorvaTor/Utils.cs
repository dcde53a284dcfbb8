using System.IO;
using System.Xml;
using UnityEngine;

namespace LorvaTor
{
    public static class Utils
    {
        private const string k_AndroidNamespace = "http://schemas.android.com/apk/res/android";

        private static string ManifestPath { get { return Path.Combine(Application.dataPath, "Plugins", "Android", "AndroidManifest.xml"); } }

        /// <summary>
        /// The first manifest element matching the XPath predicate [@i_Condition], where the
        /// android prefix is the Android namespace; null when none does.
        /// </summary>
        private static XmlElement findManifestElement(XmlDocument i_Manifest, string i_Condition)
        {
            XmlNamespaceManager namespaces = new XmlNamespaceManager(i_Manifest.NameTable);
            namespaces.AddNamespace("android", k_AndroidNamespace);
            return (XmlElement)i_Manifest.SelectSingleNode($"//*[@{i_Condition}]", namespaces);
        }

        private static XmlDocument loadManifest()
        {
            XmlDocument manifest = new XmlDocument();
            manifest.Load(ManifestPath);
            return manifest;
        }

        /// <summary>
        /// The attribute of the first element matching the condition; "" when there is none.
        /// </summary>
        public static string FetchAndroidManifestData(string i_Condition, string i_Attribute)
        {
            XmlElement element = findManifestElement(loadManifest(), i_Condition);
            return element == null ? "" : element.GetAttribute(i_Attribute);
        }

        public static void SaveAndroidManifestData(string i_Value, string i_Condition, string i_Attribute)
        {
            XmlDocument manifest = loadManifest();
            XmlElement element = findManifestElement(manifest, i_Condition);
            if (element == null)
            {
                Debug.LogErrorFormat("AndroidManifest: no element matches {0}", i_Condition);
                return;
            }
            element.SetAttribute(i_Attribute, i_Value);
            manifest.Save(ManifestPath);
        }

        public static void UpdateAndroidManifestPackageName(string i_PackageName)
        {
            XmlDocument manifest = loadManifest();
            manifest.DocumentElement.SetAttribute("package", i_PackageName);
            manifest.Save(ManifestPath);
        }

        /// <summary>
        /// Opens the game's page in the App Store on iOS, else in Google Play.
        /// </summary>
        public static void OpenUrlStore(string i_AndroidId, string i_IOSId)
        {
#if UNITY_IOS
            Application.OpenURL("itms-apps://itunes.apple.com/app/id" + i_IOSId);
#else
            Application.OpenURL("market://details?id=" + i_AndroidId);
#endif
        }
    }
}
