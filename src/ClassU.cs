/*
 * Holds application-wide display settings: three optional images, a product menu flag with its
 * text, and four visibility flags that default to true in the static constructor. Load reads
 * PartsU.xml from the current directory, if present, and applies each recognised child of the root
 * in document order.
 */
using System.Drawing;
using System.IO;
using System.Xml;

namespace Comp
{
    public static class ClassU
    {
        public static Image ImageIntro { get; set; }
        public static Image ImageComponent { get; set; }
        public static Image ImageProduct { get; set; }
        public static bool Product { get; set; }
        public static string ProductText { get; set; }
        public static bool ObjectYearVisible { get; set; }
        public static bool ObjectVolumeVisible { get; set; }
        public static bool ObjectOwnerVisible { get; set; }
        public static bool ObjectPhoneVisible { get; set; }

        static ClassU()
        {
            ObjectYearVisible = true;
            ObjectVolumeVisible = true;
            ObjectOwnerVisible = true;
            ObjectPhoneVisible = true;
        }

        public static void Load()
        {
            // With no file, all settings keep their defaults.
            if (!File.Exists("PartsU.xml"))
                return;

            XmlDocument doc = new XmlDocument();
            // Malformed XML throws here, and nothing in this method catches it.
            doc.Load("PartsU.xml");
            foreach (XmlNode node in doc.DocumentElement)
            {
                // An image is loaded only when the element's text names an existing file;
                // otherwise the property keeps its earlier value.
                if (node.Name == "imageIntro" && File.Exists(node.InnerText))
                    ImageIntro = Image.FromFile(node.InnerText);
                if (node.Name == "menuProduct")
                {
                    Product = true;
                    ProductText = node.InnerText;
                }
                if (node.Name == "toolComponent" && File.Exists(node.InnerText))
                    ImageComponent = Image.FromFile(node.InnerText);
                if (node.Name == "toolProduct" && File.Exists(node.InnerText))
                    ImageProduct = Image.FromFile(node.InnerText);
                // Only the exact text "false" hides a field; any other text, such as "False",
                // leaves the flag as it was, and nothing here sets a flag back to true.
                if (node.Name == "visibleObjectYear" && node.InnerText == "false")
                    ObjectYearVisible = false;
                if (node.Name == "visibleObjectVolume" && node.InnerText == "false")
                    ObjectVolumeVisible = false;
                if (node.Name == "visibleObjectOwner" && node.InnerText == "false")
                    ObjectOwnerVisible = false;
                if (node.Name == "visibleObjectPhone" && node.InnerText == "false")
                    ObjectPhoneVisible = false;
            }
        }
    }
}
