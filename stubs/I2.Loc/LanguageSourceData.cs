// Stand-in for the I2 Localization runtime's I2.Loc.LanguageSourceData (the plugin is not available here): the
// terms of one language source, read from the CSV terms file shipped with the game (Terms.csv in the output
// directory: a header "Key,<language>,..." and one line per term). Import_Google stands in for the spreadsheet
// download: it reads the local terms file again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
    public class LanguageSourceData
    {
        /// <summary>Name of the terms file, looked up in the output directory.</summary>
        private const string TermsFileName = "Terms.csv";

        private string m_TermsFile;
        private List<string> m_Languages = new List<string>();
        private Dictionary<string, string[]> m_Terms = new Dictionary<string, string[]>(StringComparer.Ordinal);

        /// <summary>A source reading the terms file of the output directory.</summary>
        public LanguageSourceData()
        {
            m_TermsFile = Path.Combine(AppContext.BaseDirectory, TermsFileName);
            Load();
        }

        /// <summary>The language names of the header, in column order.</summary>
        internal List<string> GetLanguages()
        {
            return new List<string>(m_Languages);
        }

        internal bool HasLanguage(string language)
        {
            return m_Languages.Contains(language);
        }

        /// <summary>
        /// The term's text in the language, or null when the term, the language or the text is
        /// missing.
        /// </summary>
        internal string GetTranslation(string term, string language)
        {
            if (term == null || language == null)
                return null;

            int column = m_Languages.IndexOf(language);
            string[] texts;
            if (column < 0 || !m_Terms.TryGetValue(term, out texts) || column >= texts.Length)
                return null;

            return string.IsNullOrEmpty(texts[column]) ? null : texts[column];
        }

        /// <summary>
        /// Stands in for the download of the source's spreadsheet: reads the local terms file again.
        /// With justCheck nothing is changed. After a reload the live Localize components are
        /// localized again, as after an update of the source.
        /// </summary>
        public void Import_Google(bool ForceUpdate, bool justCheck)
        {
            if (justCheck)
                return;

            Load();
            LocalizationManager.LocalizeAll();
        }

        private void Load()
        {
            m_Languages.Clear();
            m_Terms.Clear();

            if (!File.Exists(m_TermsFile))
                return;

            List<List<string>> rows = ParseCsv(File.ReadAllText(m_TermsFile, Encoding.UTF8));
            if (rows.Count == 0)
                return;

            // Header: the key column, then one column per language.
            for (int i = 1; i < rows[0].Count; i++)
            {
                m_Languages.Add(rows[0][i].Trim());
            }

            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
                    continue;

                string[] texts = new string[m_Languages.Count];
                for (int i = 0; i < texts.Length && i + 1 < row.Count; i++)
                {
                    texts[i] = row[i + 1];
                }
                m_Terms[row[0]] = texts;
            }
        }

        /// <summary>
        /// Splits CSV text into rows of fields: fields are separated by commas; a field in double
        /// quotes may hold commas, line breaks and doubled quotes (""). Blank lines are skipped.
        /// </summary>
        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            bool rowHasContent = false;

            int i = 0;
            if (text.Length > 0 && text[0] == '\uFEFF')
                i = 1;

            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                    rowHasContent = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rowHasContent = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    EndRow(rows, ref row, field, ref rowHasContent);
                }
                else
                {
                    field.Append(c);
                    rowHasContent = true;
                }
            }
            EndRow(rows, ref row, field, ref rowHasContent);

            return rows;
        }

        private static void EndRow(List<List<string>> rows, ref List<string> row, StringBuilder field, ref bool rowHasContent)
        {
            if (rowHasContent)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            row = new List<string>();
            field.Clear();
            rowHasContent = false;
        }
    }
}
