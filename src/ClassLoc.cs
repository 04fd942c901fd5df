/*
 * Translates UI text written in Russian into the chosen language. It uses two sources: rows from
 * Lang.xml keyed by the Russian text, and numbered phrase files where Lang_RU maps an ID to
 * Russian and the current-language file maps the same ID to its translation. The static
 * constructor loads both once. Translate rewrites a form's control texts at once and leaves grid
 * and list column headers to the form's Load event.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace Comp
{
    public static class ClassLoc
    {
        #region Variables
        private const string FileName = "Lang.xml";
        static CDictionary Dictionary = new CDictionary();
        static Form _Form;

        static Dictionary<string, string> Phrases_RU;
        static Dictionary<string, string> Phrases;
        #endregion

        #region Properties      
        /// <summary>
        /// The UI setting 1 to 10 picks a language explicitly; otherwise the OS culture decides,
        /// with "uk" mapped to "ua", the code used in file names and Row. Anything else falls back
        /// to "en".
        /// </summary>
        public static string Lang
        {
            get
            {
                if (ClassUI.UI.Lang == 1) return "en";
                if (ClassUI.UI.Lang == 2) return "ru";
                if (ClassUI.UI.Lang == 3) return "de";
                if (ClassUI.UI.Lang == 4) return "es";
                if (ClassUI.UI.Lang == 5) return "fr";
                if (ClassUI.UI.Lang == 6) return "ua";
                if (ClassUI.UI.Lang == 7) return "pl";
                if (ClassUI.UI.Lang == 8) return "be";
                if (ClassUI.UI.Lang == 9) return "cs";
                if (ClassUI.UI.Lang == 10) return "nl";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en") return "en";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru") return "ru";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "de") return "de";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es") return "es";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr") return "fr";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "uk") return "ua";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pl") return "pl";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "be") return "be";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "cs") return "cs";
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "nl") return "nl";
                return "en";

            }
        }
        #endregion

        #region Methods        
        /// <summary>
        /// Runs once, before the first use of the class. Lang is read here, so changing the
        /// language later does not reload Phrases. Only the files numbered 1 and 2 are loaded.
        /// </summary>
        static ClassLoc()
        {   
            Load();
                        
            Phrases_RU = new Dictionary<string, string>();
            Phrases = new Dictionary<string, string>();
            
            for (int i = 1; i <= 2; i++)
            {
                LoadPhrases(Application.StartupPath + "\\Lang\\Lang_RU_" + i.ToString() + ".txt", Phrases_RU);

                LoadPhrases(Application.StartupPath + "\\Lang\\Lang_" + Lang.ToUpper() + "_" + i.ToString() + ".txt", Phrases);
            }                       
        }

        /// <summary>
        /// For Russian the input is already the result. Otherwise every "..." and ":" is removed
        /// before lookup and added back once at the end. For example, "Файл:" is looked up as
        /// "Файл", and a colon is appended to the translation.
        /// </summary>
        public static string S(string StrName)
        {
            
            if (Lang == "ru") return StrName;

            #region Удаление ...
            string str = StrName;

            bool DotDotDot = false;

            if (StrName.Contains("..."))
            {
                str = str.Replace("...", "");
                DotDotDot = true;
            }

            bool Colon = false;

            if (StrName.Contains(":"))
            {
                str = str.Replace(":", "");
                Colon = true;
            }
            #endregion

            string s = "";

            foreach (Row row in Dictionary.Rows)
            {
                if (row.RU == str)
                {
                    // en, de, es and fr read their own column, and ua reads its column as well.
                    // Other languages go through the phrase files, and pl, nl and cs fall back to
                    // the English column when no phrase is found.
                    switch (Lang)
                    {
                        case "en": 
                            s = row.EN;
                            break;
                        case "de":
                            s = row.DE;
                            break;
                        case "es":
                            s = row.ES;
                            break;
                        case "fr":
                            s = row.FR;
                            break;
                        case "ua":
                            s = row.UA;
                            break;                        
                        default:
                            s = TranslatePhrase(str);
                            
                            if (s == str)
                            {
                                if (Lang == "nl") s = row.EN;
                                if(Lang == "pl") s = row.EN;
                                if(Lang == "cs") s = row.EN;
                            }

                            break;
                    }

                    // A missing attribute leaves the column null; Ukrainian then falls back to
                    // Russian, and other languages fall back to English, or to Russian if English
                    // is also missing.
                    if (s == null)
                    {
                        if (Lang == "ua") s = row.RU;
                        else if (row.EN != null)
                            s = row.EN;
                        else s = row.RU;
                    }
                    
                    #region добавление ...
                    if (DotDotDot)
                    {
                        s = s + "...";
                    }

                    if (Colon)
                    {
                        s = s + ":";
                    }
                    #endregion
                    return s;
                }
            }

            // Text that is not in Lang.xml is tried in the phrase files; if no translation is
            // found, the original string, markers included, is returned.
            s = TranslatePhrase(str);
            if (s != str)
            {
                if (DotDotDot)
                {
                    s = s + "...";
                }

                if (Colon)
                {
                    s = s + ":";
                }

                return s;
            }

            return StrName;
        }

        /// <summary>
        /// Scans the Russian phrases for the first entry whose text equals Phrase to get its ID,
        /// then looks up that ID in the current-language phrases. The phrase is returned unchanged
        /// if either lookup fails.
        /// </summary>
        static string TranslatePhrase(string Phrase)
        {
            string ID = Phrases_RU.FirstOrDefault(x => x.Value == Phrase).Key;

            if (ID == null) return Phrase;

            if (Phrases.ContainsKey(ID))
            {
                return Phrases[ID];
            }
            else return Phrase;
        }

        /// <summary>
        /// Both overloads look up a numeric ID in the current-language phrases and return the
        /// default when it is missing. Because Russian also fills Phrases from the Lang_RU files,
        /// lookups by ID work in Russian too.
        /// </summary>
        public static string S(int ID, string StrDefault)
        {
            return S(StrDefault, ID);
        }

        public static string S(string StrDefault, int ID)
        {
            string s = StrDefault;
            if (Phrases.ContainsKey(ID.ToString()))
            {
                s = Phrases[ID.ToString()];
            }
            return s;
        }

        /// <summary>
        /// The title and control texts are translated at once; column headers wait for Load, when
        /// the grid and list columns exist. _Form keeps only the last form passed in.
        /// </summary>
        public static void Translate(Form f)
        {
            _Form = f;
            _Form.Load += _Form_Load;

            _Form.Text = S(_Form.Text);
            TranslateControls(_Form);
        }

        private static void _Form_Load(object sender, System.EventArgs e)
        {
            TranslateColumns((Form)sender);
        }

        /// <summary>
        /// Handles menus one dropdown level deep, tool strips, status labels, tab pages and simple
        /// text controls, then recurses into any control that has children.
        /// </summary>
        static void TranslateControls(Control container)
        {
            foreach (Control c in container.Controls)
            {
                #region MenuStrip
                if (c is MenuStrip)
                {
                    foreach (ToolStripMenuItem item in (c as MenuStrip).Items.OfType<ToolStripMenuItem>())
                    {
                        item.Text = S(item.Text);

                        foreach (ToolStripItem ddi in item.DropDownItems)
                        {                            
                            ddi.Text = S(ddi.Text);                                                        
                        }
                    }
                }
                #endregion

                #region  ToolStrip
                if (c is ToolStrip)
                {
                    foreach (ToolStripItem item in (c as ToolStrip).Items)
                    {
                        if (item is ToolStripButton)
                        {
                            item.Text = S(item.Text);                            
                        }

                        if (item is ToolStripDropDownButton)
                        {
                            (item as ToolStripDropDownButton).Text = S((item as ToolStripDropDownButton).Text);
                            foreach (ToolStripItem ddi in (item as ToolStripDropDownButton).DropDownItems)
                            {
                                ddi.Text = S(ddi.Text);                                
                            }
                        }

                        if (item is ToolStripSplitButton)
                        {
                            (item as ToolStripSplitButton).Text = S((item as ToolStripSplitButton).Text);
                            foreach (ToolStripItem ddi in (item as ToolStripSplitButton).DropDownItems)
                            {
                                ddi.Text = S(ddi.Text);                                
                            }
                        }
                    }
                }
                #endregion

                #region StatusStrip
                if (c is StatusStrip)
                {
                    foreach (ToolStripItem item in (c as StatusStrip).Items)
                    {
                        if (item is ToolStripStatusLabel)
                        {
                            item.Text = S(item.Text);
                        }
                    }
                }
                #endregion

                #region TabControl
                if (c is TabControl)
                {
                    foreach (TabPage tp in (c as TabControl).TabPages)
                    {
                        tp.Text = S(tp.Text);                        
                    }
                }
                #endregion

                if (c is GroupBox)
                {
                    c.Text = S(c.Text);
                    
                }

                if (c is CheckBox)
                {
                    c.Text = S(c.Text);
                }

                if(c is Label)
                {
                    c.Text = S(c.Text);
                }

                if (c is RadioButton)
                {
                    c.Text = S(c.Text);                    
                }

                if (c is Button)
                {
                    c.Text = S(c.Text);
                }

                if (c.Controls.Count > 0)
                {
                    TranslateControls(c);
                }

                #region TreeView, DataGridView - контекстное меню
                // Context menus are translated only for TreeView and DataGridView, after their
                // children have been handled.
                if (c is TreeView || c is DataGridView)
                {
                    if (c.ContextMenuStrip != null)
                    {
                        foreach (ToolStripItem item in c.ContextMenuStrip.Items)
                        {
                            if (!(item is ToolStripSeparator))
                            {
                                if (item is ToolStripMenuItem)
                                {
                                    (item as ToolStripMenuItem).Text = S(item.Text);

                                    foreach (ToolStripItem ddi in (item as ToolStripMenuItem).DropDownItems)
                                    {
                                        ddi.Text = S(ddi.Text);
                                    }
                                }
                            }

                        }
                    }
                }
                #endregion
            }

                                        
        }

        /// <summary>
        /// Recurses like TranslateControls, changing only DataGridView header texts and ListView
        /// column texts.
        /// </summary>
        static void TranslateColumns(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (c is DataGridView)
                {
                    foreach (DataGridViewColumn col in (c as DataGridView).Columns)
                    {
                        col.HeaderText = S(col.HeaderText);
                    }
                }

                if (c is ListView)
                {
                    foreach (ColumnHeader col in (c as ListView).Columns)
                    {
                        col.Text = S(col.Text);
                    }
                }

                if (c.Controls.Count > 0)
                {
                    TranslateColumns(c);
                }
            }
        }
        #endregion

        #region Dictionary       
        /// <summary>
        /// A missing or unreadable file returns false and leaves the current Dictionary, empty at
        /// startup, in place; a null result is replaced with an empty dictionary.
        /// </summary>
        public static bool Load()
        {
            string fileName = FileName;
            fileName = Application.StartupPath + "\\Lang\\" + fileName;

            if (!File.Exists(fileName)) return false;
            
            XmlSerializer serializer = new XmlSerializer(typeof(CDictionary));
            TextReader t = new StreamReader(Application.StartupPath + "\\Lang\\" + FileName);
            try
            {
                Dictionary = serializer.Deserialize(t) as CDictionary;
            }
            catch
            {
                t.Close();
                return false;
            }
            t.Close();

            if(Dictionary == null)
            {
                Dictionary = new CDictionary();
            }

            return true;
        }

        
        /// <summary>
        /// Each line has the form "key = value", and lines starting with // are skipped. Only the
        /// first two parts of the split are used, so "12 = a=b" stores the value "a". For a
        /// repeated key the first value is kept and the repeat is logged; a missing file is logged
        /// and returns false.
        /// </summary>
        public static bool LoadPhrases(string path, Dictionary<string, string> phrases)
        {
            char Delimiter = '=';

            #region Проверка наличия файла
            if (!File.Exists(path))
            {
                ClassLog.Write("File '" + path + "' not found");
                return false;
            }
            #endregion

            #region загрузка из файла
            TextReader t = new StreamReader(path);
            string line = null;
            while ((line = t.ReadLine()) != null)
            {
                if (!line.StartsWith("//"))
                {
                    string[] buffer = line.Split(Delimiter);
                    if (buffer.Length >= 2)
                    {
                        string Key = buffer[0].Trim();
                        string val = buffer[1].Trim();

                        #region Проверка на дублирование ключа
                        if (phrases.ContainsKey(Key))
                        {
                            ClassLog.Write("Key '" + Key + "' is duplicated");
                        }
                        else
                        {
                            phrases.Add(Key, val);
                        }
                        #endregion
                    }
                }
            }
            t.Close();
            #endregion

            return true;
        }
        #endregion

        #region Row
        /// <summary>
        /// One Lang.xml entry; RU is the text that S matches against.
        /// </summary>
        public class Row
        {
            [XmlAttribute]
            public string RU { get; set; } //русский

            [XmlAttribute]
            public string EN { get; set; } //английский

            [XmlAttribute]
            public string DE { get; set; } //немецкий

            [XmlAttribute]
            public string ES { get; set; } //испанский

            [XmlAttribute]
            public string FR { get; set; } //французский

            [XmlAttribute]
            public string UA { get; set; } //украинский
        }
        #endregion

        #region CDictionary
        public class CDictionary
        {
            public List<Row> Rows;

            public CDictionary()
            {
                Rows = new List<Row>();
            }
        }
        #endregion

    }

}
