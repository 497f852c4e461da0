/*
 * Splits words into a prefix, a stem and a postfix by looking up candidate affixes in rule sets
 * read from a sectioned text file, then writes one tab-separated result line for each distinct
 * input word. Load_Processing_Words fills the static sets that both Extract_Stem overloads read,
 * so it must run before any stemming. The parameterless overload calls it itself, together with
 * Load_Test_HashTable, stems every word inline and ends with Write_In_File. The single-word
 * overload applies the same steps to one word and returns the parts through ref parameters. All
 * tables are static and shared between calls; of them, only the input and result tables are
 * cleared on each batch run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stemmer_
{
    /// <summary>
    /// Every member is static, so one shared set of rules, inputs and results exists per process.
    /// </summary>
    public class Stemmer
    {
        /// <summary>
        /// Sets of stripped stems that get one letter appended after a postfix is removed. As in
        /// every table here, only the key matters and the stored value is always 1.
        /// </summary>
        private static Hashtable Add_Alif_Hash = new Hashtable();
        private static Hashtable Add_Tay_Hash = new Hashtable();
        private static Hashtable Add_Hay_Hash = new Hashtable();
        private static Hashtable Add_Yey_Hash = new Hashtable();
        /// <summary>
        /// Filled from the Add_Yey_Hay section of the processing file.
        /// </summary>
        private static Hashtable Add_Yey_Hay_Hash = new Hashtable();
        /// <summary>
        /// Keys are a postfix, a tab and a prefix-stripped word; a word listed under a postfix here
        /// keeps that postfix attached.
        /// </summary>
        private static Hashtable Postfix_Rule_Exception = new Hashtable();
        /// <summary>
        /// Whole input words that never have a prefix stripped.
        /// </summary>
        private static Hashtable Prefix_Exception = new Hashtable();
        /// <summary>
        /// Prefix-stripped words that never lose a postfix; a restored stem found here also ends
        /// the postfix search at that candidate.
        /// </summary>
        private static Hashtable Postfix_Exception = new Hashtable();
        /// <summary>
        /// Prefixes, matched against the start of a word; Postfix_Rule holds postfixes, matched
        /// against the end.
        /// </summary>
        private static Hashtable Prefix_Rule = new Hashtable();
        private static Hashtable Postfix_Rule = new Hashtable();

        //HashTable For Final Processed Results
        private static Hashtable Processed_Words = new Hashtable();

        //Total Words
        private static Hashtable All_TestData = new Hashtable();
        
        //For Input And Output Paths
        private static string Processing_File_Read_Path = @"C:\For Code Files\Processing.txt";
        private static string Test_File_Read_Path = @"C:\For Code Files\Input.txt";
        /// <summary>
        /// Directory only; Write_In_File appends a separator and the file name Output.txt to it.
        /// </summary>
        private static string TestResults_File_Write_Path = @"C:\For Code Files\";

        /// <summary>
        /// Stems one word using rule sets already filled by Load_Processing_Words; with empty sets
        /// nothing matches and Stem comes back equal to Word. prefix and postfix are reset on entry
        /// and end as the stripped parts or null, and Stem is always assigned. A null Word throws
        /// at the first Length access.
        /// </summary>
        public static void Extract_Stem(string Word, ref string prefix, ref string postfix, ref string Stem)
        {
            // Rebuilt for each matching postfix candidate as postfix, tab, word, the layout used
            // by Postfix_Rule_Exception keys.
            StringBuilder Rule_Exception_Key = new StringBuilder();
            int Length_of_Word = 0;

            string Prefix_Stripped_Word = null;
            prefix = null;

            //Word to Remove Prefix
            StringBuilder sb = new StringBuilder();

            //new Word after removing postfix
            StringBuilder Restored_Stem = new StringBuilder();

            int Start_Point = 0;
            // Prefix candidates are Word.Substring(0, i) for i below End_Point, so their length
            // runs from zero up to End_Point minus one: at most 8, and at most the word length
            // minus 3 for words of nine characters or fewer. Two or more characters always remain
            // after a prefix. Example: a 6-letter word tries lengths 0 to 3 and a 12-letter word
            // lengths 0 to 8; for words under three characters the loop never runs.
            int End_Point = 0;

            //Length to Search For
            if (Word.Length > 9)
                End_Point = 9;
            else
                End_Point = Word.Length - 2;

            // Candidates grow from the start of the word, so the shortest accepted prefix wins and
            // the break ends the search. A match rejected by Prefix_Exception resets prefix and
            // the loop goes on, but since that check looks at the whole word, every later match is
            // rejected too.
            for (int i = Start_Point; i < End_Point; ++i)
            {
                string Candidate_Prefix = Word.Substring(Start_Point, i);
                if (Prefix_Rule.ContainsKey(Candidate_Prefix))
                {
                    //Check For Prefix Exception
                    if (!Prefix_Exception.ContainsKey(Word))
                    {
                        //Remove Substring i.e (is....)
                        prefix = Candidate_Prefix;
                        int Word_Length = Word.ToString().Length;
                        int Remaining_Length = (Word_Length - Candidate_Prefix.Length);
                        int Prefix_Length = Candidate_Prefix.Length;

                        if (Remaining_Length > 0)
                        {
                            Prefix_Stripped_Word = Word.Substring(Prefix_Length, Remaining_Length);
                            break;
                        }
                        else
                        {
                            prefix = null;
                            Prefix_Stripped_Word = null;
                        }
                    }
                    else
                    {
                        prefix = null;
                        Prefix_Stripped_Word = null;
                    }
                }
            }
            string Word_Without_Prefix;
            // Without an accepted prefix the whole word goes on to the postfix search.
            if (Prefix_Stripped_Word != null)
            {
                Word_Without_Prefix = Prefix_Stripped_Word;
            }
            else
            {
                Word_Without_Prefix = Word;
            }
            Length_of_Word = Word_Without_Prefix.Length;

            int Postfix_Length = 0;
            string Processed_Word = null;
            postfix = null;

            //Length to Search For 
            Start_Point = Length_of_Word - 7;
            Postfix_Length = 0;

            // Postfix candidates start at index Start_Point and run to the end of the word, so
            // they are tried from longest to shortest: at most seven characters, and never
            // reaching into the first two characters. Example: a 10-letter word tries indexes 3 to
            // 9, postfix lengths 7 down to 1; a 5-letter word tries indexes 2 to 4, lengths 3 down
            // to 1; words of two characters or fewer try none.
            if (Start_Point < 2)
                Start_Point = 2;

            // The loop does not stop at the first accepted postfix. Each later, shorter match that
            // is accepted replaces postfix and Processed_Word, and a later match rejected by an
            // exception clears both to null. Only a restored stem listed in Postfix_Exception
            // stops it early. Example: for abcdef with rules def and f, def gives stem abc; unless
            // that stem is an exception, f then overwrites it with stem abcde.
            for (int i = Start_Point; i < Length_of_Word; ++i)
            {
                //Checking Post Fix
                Postfix_Length = Length_of_Word - i;
                string Candidate_Postfix = Word_Without_Prefix.Substring(i, Postfix_Length);
                // The Postfix_Exception test below checks the whole prefix-stripped word, which
                // stays the same on every pass, so a listed word has each matching candidate
                // rejected and keeps its postfix.
                if (Postfix_Rule.ContainsKey(Candidate_Postfix))
                {
                    //Check For Postfix Exception
                    if (!Postfix_Exception.ContainsKey(Word_Without_Prefix))
                    {
                        // The key has the same postfix, tab, word layout that
                        // Load_Processing_Words builds from grouped lines, so a group names a
                        // postfix and its lines name the prefix-stripped words it must not be
                        // removed from.
                        Rule_Exception_Key = new StringBuilder();
                        Rule_Exception_Key.Append(Candidate_Postfix);
                        Rule_Exception_Key.Append('\t');
                        Rule_Exception_Key.Append(Word_Without_Prefix.ToString());

                        //Check For Postfix Rule Exception
                        if (!Postfix_Rule_Exception.ContainsKey(Rule_Exception_Key.ToString()))
                        {
                            postfix = Candidate_Postfix;
                            int Length_Without_Prefix = Word_Without_Prefix.ToString().Length;
                            int Stem_Length = (Length_Without_Prefix - Candidate_Postfix.Length);

                            if (Stem_Length > 0)
                            {
                                // Remove(Stem_Length) keeps the first Stem_Length characters,
                                // which is the word without the candidate postfix.
                                string Stripped_Stem = Word_Without_Prefix.Remove(Stem_Length);
                                Restored_Stem = new StringBuilder();
                                Restored_Stem.Append(Stripped_Stem);

                                // At most one letter is restored, taken from the first set that
                                // holds the stripped stem, checked in the order alif, tay, hay,
                                // yey; a stem in none of them stays as stripped.
                                if (Add_Alif_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    Restored_Stem.Append('ا');
                                else if (Add_Tay_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    Restored_Stem.Append('ت');
                                else if (Add_Hay_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    Restored_Stem.Append('ہ');
                                else if (Add_Yey_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    Restored_Stem.Append('ی');

                                Processed_Word = Restored_Stem.ToString();
                                // A restored stem listed in Postfix_Exception is final; breaking
                                // here keeps a shorter postfix later in the loop from replacing
                                // it.
                                if (Postfix_Exception.ContainsKey(Processed_Word))
                                {
                                    break;
                                }
                            }
                            else
                            {
                                postfix = null;
                                Processed_Word = null;
                            }
                        }
                        else
                        {
                            postfix = null;
                            Processed_Word = null;
                        }
                    }
                    else
                    {
                        postfix = null;
                        Processed_Word = null;
                    }
                }
            }
            // Processed_Word is null when no postfix was accepted or the last match was rejected,
            // and Stem then falls back to the prefix-stripped word.
            if (Processed_Word != null)
                Stem = Processed_Word.ToString();
            else
                Stem = Word_Without_Prefix;
        }

        /// <summary>
        /// Runs a full batch: clears earlier results, reloads the input words and the rule sets,
        /// stems each word with the same steps as the single-word overload, and appends the result
        /// lines to the output file. The rule sets are not cleared before reloading, so entries
        /// from earlier loads stay in force.
        /// </summary>
        public static void Extract_Stem() 
        {
            Processed_Words.Clear();

            //Load Test Data in Hash Table
            Load_Test_HashTable();

            //Load Processing which Contains Rules
            Load_Processing_Words();

            // Hashtable enumeration order is unspecified, so the output lines follow no set order
            // relative to the input file.
            IDictionaryEnumerator TestWords = All_TestData.GetEnumerator();

            StringBuilder Local_String = new StringBuilder();
            while (TestWords.MoveNext())
            {
                //Process the text.
                StringBuilder sb = new StringBuilder();

                StringBuilder sb2 = new StringBuilder();

                string Original_Word = TestWords.Key.ToString();

                int Length_of_Word = Original_Word.Length;

                string Prefix_Stripped_Word = null;

                string prefix = null;

                StringBuilder Rule_Exception_Key = new StringBuilder();

                int Start_Point = 0;
                int End_Point = 0;

                // Same prefix bounds and shortest-first search as in the single-word overload.
                if (Original_Word.Length > 9)
                    End_Point = 9;
                else
                    End_Point = Original_Word.Length - 2;

                for (int k = Start_Point; k < End_Point; ++k)
                {
                    string Candidate_Prefix = Original_Word.Substring(Start_Point, k);
                    if (Prefix_Rule.ContainsKey(Candidate_Prefix))
                    {
                        if (!Prefix_Exception.ContainsKey(Original_Word))
                        {
                            prefix = Candidate_Prefix;
                            int Word_Length = Original_Word.ToString().Length;
                            int Remaining_Length = (Word_Length - Candidate_Prefix.Length);
                            int Prefix_Length = Candidate_Prefix.Length;

                            if (Remaining_Length > 0)
                            {
                                Prefix_Stripped_Word = Original_Word.Substring(Prefix_Length, Remaining_Length);
                                break;
                            }
                            else
                            {
                                prefix = null;
                                Prefix_Stripped_Word = null;
                            }
                        }
                        else
                        {
                            prefix = null;
                            Prefix_Stripped_Word = null;
                        }
                    }
                }
                string Word_Without_Prefix;
                if (Prefix_Stripped_Word != null)
                {
                    Word_Without_Prefix = Prefix_Stripped_Word;
                }
                else
                {
                    Word_Without_Prefix = Original_Word;
                }
                Length_of_Word = Word_Without_Prefix.Length;

                int Postfix_Length = 0;


                string Processed_Word = null;
                string postfix = null;

                // Same postfix search as the single-word overload: longest to shortest, later
                // accepted matches replace earlier ones, a later rejected match clears them, and a
                // restored stem in Postfix_Exception stops the loop.
                Start_Point = Length_of_Word - 7;
                Postfix_Length = 0;

                if (Start_Point < 2)
                    Start_Point = 2;

                for (int j = Start_Point; j < Length_of_Word; ++j)
                {

                    //Checking Post Fix
                    Postfix_Length = Length_of_Word - j;
                    string Candidate_Postfix = Word_Without_Prefix.Substring(j, Postfix_Length);
                    if (Postfix_Rule.ContainsKey(Candidate_Postfix))
                    {
                        if (!Postfix_Exception.ContainsKey(Word_Without_Prefix))
                        {
                            Rule_Exception_Key = new StringBuilder();
                            Rule_Exception_Key.Append(Candidate_Postfix);
                            Rule_Exception_Key.Append('\t');
                            Rule_Exception_Key.Append(Word_Without_Prefix.ToString());
                            if (!Postfix_Rule_Exception.ContainsKey(Rule_Exception_Key.ToString()))
                            {
                                postfix = Candidate_Postfix;
                                int Length_Without_Prefix = Word_Without_Prefix.ToString().Length;
                                int Stem_Length = (Length_Without_Prefix - Candidate_Postfix.Length);

                                if (Stem_Length > 0)
                                {
                                    string Stripped_Stem = Word_Without_Prefix.Remove(Stem_Length);
                                    StringBuilder Restored_Stem = new StringBuilder();
                                    Restored_Stem.Append(Stripped_Stem);

                                    if (Add_Alif_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    {
                                        Restored_Stem.Append('ا');
                                    }
                                    else if (Add_Tay_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    {
                                        Restored_Stem.Append('ت');
                                    }
                                    else if (Add_Hay_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    {
                                        Restored_Stem.Append('ہ');
                                    }
                                    else if (Add_Yey_Hash.ContainsKey(Stripped_Stem.ToString()))
                                    {
                                        Restored_Stem.Append('ی');
                                    }

                                    Processed_Word = Restored_Stem.ToString();

                                    if (Postfix_Exception.ContainsKey(Processed_Word))
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    postfix = null;
                                    Processed_Word = null;
                                }
                            }
                            else
                            {
                                postfix = null;
                                Processed_Word = null;
                            }
                        }
                        else
                        {
                            postfix = null;
                            Processed_Word = null;
                        }
                    }
                }

                StringBuilder Result_Fields = new StringBuilder();
                StringBuilder Result_Line = new StringBuilder();

                // Result layout: original word, tab, then the Prefix, Stem and Postfix fields
                // separated by tabs, with a single space for a missing part. Example: a word with
                // only a postfix gives the word, a tab, "Prefix:  ", a tab, "Stem: " with the
                // stem, a tab, and "Postfix: " with the postfix.
                if (prefix != null || postfix != null)
                {
                    Result_Fields.Append("Prefix: ");
                    if (prefix != null)
                    {
                        Result_Fields.Append(prefix);
                    }
                    else
                        Result_Fields.Append(" ");
                    Result_Fields.Append("\t");
                    Result_Fields.Append("Stem: ");
                    // Processed_Word is null when only a prefix was accepted, and the
                    // prefix-stripped word is used as the stem then.
                    if (Processed_Word != null)
                        Result_Fields.Append(Processed_Word.ToString());
                    else
                        Result_Fields.Append(Word_Without_Prefix.ToString());
                    Result_Fields.Append("\t");
                    Result_Fields.Append("Postfix: ");
                    if (postfix != null)
                        Result_Fields.Append(postfix.ToString());
                    else
                        Result_Fields.Append(" ");
                    Result_Line.Append(Original_Word.ToString());
                    Result_Line.Append('\t');
                    Result_Line.Append(Result_Fields.ToString());
                    if (!Processed_Words.ContainsKey(Result_Line.ToString()))
                        Processed_Words.Add(Result_Line, 1);
                }
                else
                {
                    //No Prefix And No Suffixes
                    Result_Line.Append(Original_Word.ToString());
                    // A word with neither part is written as the word, two tabs and the word
                    // again, with no field labels.
                    Result_Line.Append('\t');
                    Result_Line.Append('\t');
                    Result_Line.Append(Original_Word.ToString());
                    if (!Processed_Words.ContainsKey(Result_Line.ToString()))
                        Processed_Words.Add(Result_Line, 1);
                }
            }

            // The file is written once, after every word has been stemmed.
            Write_In_File();
        }

        /// <summary>
        /// Reads the whole input file at once and splits it on spaces, tabs and line breaks,
        /// dropping empty pieces, so any run of whitespace separates words while punctuation stays
        /// attached to its word. Each distinct word is stored once. A missing file makes the
        /// FileStream constructor throw.
        /// </summary>
        private static void Load_Test_HashTable()
        {
            All_TestData.Clear();
            StreamReader in_Stream = new StreamReader(new FileStream(Test_File_Read_Path, FileMode.Open, FileAccess.Read));
            StringBuilder Word_Check = new StringBuilder();
            string File_Text;
            char[] chars = { ' ', '\t', '\n', '\r' };

            File_Text = in_Stream.ReadToEnd();
            string[] Words = File_Text.Split(chars, StringSplitOptions.RemoveEmptyEntries);

            foreach (string Word in Words)
            {
                if (!All_TestData.ContainsKey(Word))
                    All_TestData.Add(Word, 1);
            }
            in_Stream.Close();
        }

        /// <summary>
        /// Appends every collected result line to Output.txt under TestResults_File_Write_Path,
        /// creating the file if it is absent; earlier contents are kept, so each batch run adds to
        /// the file.
        /// </summary>
        private static void Write_In_File()
        {
            StringBuilder SavingPath = new StringBuilder();
            SavingPath.Append(TestResults_File_Write_Path.ToString());
            SavingPath.Append(@"\");
            SavingPath.Append("Output.txt");

            StreamWriter Out_File = File.AppendText(SavingPath.ToString());

            IDictionaryEnumerator Display = Processed_Words.GetEnumerator();
            StringBuilder Local_String = new StringBuilder();
            while (Display.MoveNext())
            {
                string Result_Line = Display.Key.ToString();
                Out_File.WriteLine(Result_Line.ToString());
            }
            Out_File.Close();
        }

        /// <summary>
        /// Parses the processing file as a chain of sections, each opened by a line containing its
        /// marker name and ended by the first line containing the next one: Add_Alif, Add_Tay,
        /// Add_Hay, Add_Yey, Add_Yey_Hay, Postfix_Exception, Prefix_Exception,
        /// Postfix_Rule_Exception, Prefix_Rule, Postfix_Rule, the last running to the end of the
        /// file. From each non-blank data line only the text before the first tab is kept, and it
        /// is added once to that section's set. Sets are not cleared here, so a second call adds to
        /// what is already loaded.
        /// </summary>
        public static void Load_Processing_Words()
        {
            StreamReader in_Stream = new StreamReader(new FileStream(Processing_File_Read_Path, FileMode.Open, FileAccess.Read));
            string line = in_Stream.ReadLine();
            string Entry;
            char[] chars;

            // Markers are matched with Contains, so they must come in the order above, and a data
            // line containing a marker's text also ends its section. If the next marker never
            // appears, ReadLine returns null at the end of the file and the following Contains
            // call throws.
            while (line != null)
            {
                if (line.Contains("Add_Alif"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // The inner loop stops on the Add_Tay marker line without consuming it, so the
                    // next if finds that same line and opens the following section; each later
                    // section hands over the same way.
                    while (!line.Contains("Add_Tay"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Add_Alif_Hash.ContainsKey(Entry))
                                Add_Alif_Hash.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Add_Tay"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Add_Hay"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Add_Tay_Hash.ContainsKey(Entry))
                                Add_Tay_Hash.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Add_Hay"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Add_Yey"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Add_Hay_Hash.ContainsKey(Entry))
                                Add_Hay_Hash.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }


                if (line.Contains("Add_Yey"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Add_Yey_Hay"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Add_Yey_Hash.ContainsKey(Entry))
                                Add_Yey_Hash.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Add_Yey_Hay"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Postfix_Exception"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Add_Yey_Hay_Hash.ContainsKey(Entry))
                                Add_Yey_Hay_Hash.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Postfix_Exception"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Prefix_Exception"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Postfix_Exception.ContainsKey(Entry))
                                Postfix_Exception.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Prefix_Exception"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Postfix_Rule_Exception"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Prefix_Exception.ContainsKey(Entry))
                                Prefix_Exception.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }


                if (line.Contains("Postfix_Rule_Exception"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // Holds the current group name across lines, so every entry after one group
                    // line shares that postfix. The keys built below match those that Extract_Stem
                    // builds from a candidate postfix and the prefix-stripped word.
                    string Exception_Postfix = null;
                    StringBuilder Rule_Exception_Key = new StringBuilder();
                    while (!line.Contains("Prefix_Rule"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            // A line containing '<' starts a group. Its name is the token without
                            // its first and last character, so "<abc>" gives "abc". Every
                            // following plain line is stored as group name, tab, entry. A plain
                            // line before any group line leaves Exception_Postfix null and throws.
                            if (Entry.Contains("<"))
                            {
                                Exception_Postfix = Entry.Substring(1, Entry.Length - 2);
                            }
                            else
                            {
                                Rule_Exception_Key = new StringBuilder();
                                Rule_Exception_Key.Append(Exception_Postfix.ToString());
                                Rule_Exception_Key.Append('\t');
                                Rule_Exception_Key.Append(Entry.ToString());
                                if (!Postfix_Rule_Exception.ContainsKey(Rule_Exception_Key.ToString()))
                                    Postfix_Rule_Exception.Add(Rule_Exception_Key.ToString(), 1);
                            }
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Prefix_Rule"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Postfix_Rule"))
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Prefix_Rule.ContainsKey(Entry))
                                Prefix_Rule.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Postfix_Rule"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // The last section reads until ReadLine returns null, which also ends the
                    // outer loop, since this if was taken and its else does not run.
                    while (line != null)
                    {
                        string[] Fields = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Fields.Length != 0)
                        {
                            Entry = Fields[0];
                            if (!Postfix_Rule.ContainsKey(Entry))
                                Postfix_Rule.Add(Entry, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }
                // A line before the first marker holds no marker and is skipped.
                else
                    line = in_Stream.ReadLine();
            }
            in_Stream.Close();
        }
    }
}
