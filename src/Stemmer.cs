using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stemmer_
{
    /// <summary>
    /// Reads rules and input words from fixed paths, strips at most one prefix and one suffix per
    /// word, and appends one result line per distinct input word to Output.txt. All tables are
    /// static, so calls share and keep the loaded rules.
    /// </summary>
    public class Stemmer
    {
        private static Hashtable Add_Alif_Hash = new Hashtable();
        private static Hashtable Add_Tay_Hash = new Hashtable();
        private static Hashtable Add_Hay_Hash = new Hashtable();
        private static Hashtable Add_Yey_Hash = new Hashtable();
        private static Hashtable Add_Yey_Hay_Hash = new Hashtable();
        private static Hashtable Postfix_Rule_Exception = new Hashtable();
        private static Hashtable Prefix_Exception = new Hashtable();
        private static Hashtable Postfix_Exception = new Hashtable();
        private static Hashtable Prefix_Rule = new Hashtable();
        private static Hashtable Postfix_Rule = new Hashtable();

        //HashTable For Final Processed Results
        private static Hashtable Processed_Words = new Hashtable();

        //Total Words
        private static Hashtable All_TestData = new Hashtable();
        
        //For Input And Output Paths
        private static string Path = @"C:\For Code Files\Processing.txt";
        private static string Test_File_Read_Path = @"C:\For Code Files\Input.txt";
        private static string TestResults_File_Write_Path = @"C:\For Code Files\";

        /// <summary>
        /// Stems a single word with the same prefix and suffix steps as the batch method. The
        /// results come back through the ref parameters, and postfix or prefix is null when nothing
        /// was stripped. Load_Processing_Words must have run first, or no rule matches and Stem
        /// equals Word.
        /// </summary>
        public static void Extract_Stem(string Word, ref string prefix, ref string postfix, ref string Stem)
        {
            StringBuilder Local_String = new StringBuilder();
            int Length_of_Word = 0;

            string Stem_Variable = null;
            prefix = null;

            //Word to Remove Prefix
            StringBuilder sb = new StringBuilder();

            //new Word after removing postfix
            StringBuilder sb2 = new StringBuilder();

            int Start_Point = 0;
            int End_Point = 0;

            //Length to Search For
            if (Word.Length > 9)
                End_Point = 9;
            else
                End_Point = Word.Length - 2;

            // Candidate prefixes grow from the start of the word, and the loop breaks on the first
            // accepted one, so the shortest matching prefix wins. For a 6-letter word End_Point is
            // 4, so prefixes of up to 3 letters are tried and at least 3 letters remain. Words
            // longer than 9 letters try prefixes of up to 8 letters. With fewer than 3 letters
            // End_Point is at most 0, and no prefix is tried.
            for (int i = Start_Point; i < End_Point; ++i)
            {
                string s1 = Word.Substring(Start_Point, i);
                if (Prefix_Rule.ContainsKey(s1))
                {
                    //Check For Prefix Exception
                    if (!Prefix_Exception.ContainsKey(Word))
                    {
                        //Remove Substring i.e (is....)
                        prefix = s1;
                        int n1 = Word.ToString().Length;
                        int n2 = (n1 - s1.Length);
                        int n3 = s1.Length;

                        // A prefix that would consume the whole word is rejected, and the search
                        // moves on to the next length.
                        if (n2 > 0)
                        {
                            Stem_Variable = Word.Substring(n3, n2);
                            break;
                        }
                        else
                        {
                            prefix = null;
                            Stem_Variable = null;
                        }
                    }
                    else
                    {
                        prefix = null;
                        Stem_Variable = null;
                    }
                }
            }
            // The suffix search runs on the prefix-stripped form when a prefix was taken, and on
            // the original word otherwise.
            string iii;
            if (Stem_Variable != null)
            {
                iii = Stem_Variable;
            }
            else
            {
                iii = Word;
            }
            Length_of_Word = iii.Length;

            int Length_of_new_Word = 0;
            string Processed_Word = null;
            postfix = null;

            //Length to Search For 
            Start_Point = Length_of_Word - 7;
            Length_of_new_Word = 0;

            // Suffixes of at most 7 letters are tried, longest first, and the stem always keeps at
            // least 2 letters. For a 10-letter word Start_Point is 3, giving suffix lengths 7 down
            // to 1. For a 5-letter word Start_Point is clamped to 2, giving lengths 3 down to 1.
            if (Start_Point < 2)
                Start_Point = 2;

            // The loop does not stop at the first match. Each later matching suffix overwrites
            // postfix and Processed_Word, so the shortest accepted suffix is what remains. The
            // loop only stops early when the restored stem is itself in Postfix_Exception. A later
            // match that is rejected by an exception clears both results to null.
            for (int i = Start_Point; i < Length_of_Word; ++i)
            {
                //Checking Post Fix
                Length_of_new_Word = Length_of_Word - i;
                string s2 = iii.Substring(i, Length_of_new_Word);
                if (Postfix_Rule.ContainsKey(s2))
                {
                    //Check For Postfix Exception
                    if (!Postfix_Exception.ContainsKey(iii))
                    {
                        Local_String = new StringBuilder();
                        Local_String.Append(s2);
                        Local_String.Append('\t');
                        Local_String.Append(iii.ToString());

                        //Check For Postfix Rule Exception
                        if (!Postfix_Rule_Exception.ContainsKey(Local_String.ToString()))
                        {
                            postfix = s2;
                            int Local_Var1 = iii.ToString().Length;
                            int Local_Var2 = (Local_Var1 - s2.Length);

                            if (Local_Var2 > 0)
                            {
                                string iV = iii.Remove(Local_Var2);
                                sb2 = new StringBuilder();
                                sb2.Append(iV);

                                // At most one letter is restored. The lists are tested in a fixed
                                // order, so a stem found in several lists gets the letter of the
                                // first list.
                                if (Add_Alif_Hash.ContainsKey(iV.ToString()))
                                    sb2.Append('ا');
                                else if (Add_Tay_Hash.ContainsKey(iV.ToString()))
                                    sb2.Append('ت');
                                else if (Add_Hay_Hash.ContainsKey(iV.ToString()))
                                    sb2.Append('ہ');
                                else if (Add_Yey_Hash.ContainsKey(iV.ToString()))
                                    sb2.Append('ی');

                                Processed_Word = sb2.ToString();
                                // Stopping here keeps this suffix and its restored stem, because
                                // the restored form is a listed word.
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
            if (Processed_Word != null)
                Stem = Processed_Word.ToString();
            else
                Stem = iii;
        }

        /// <summary>
        /// Batch run over Input.txt. It repeats the Extract_Stem(string, ...) logic inline, adds
        /// output formatting, and appends the results to Output.txt. The rule tables are never
        /// cleared, so calling this repeatedly reloads the same rules into them.
        /// </summary>
        public static void Extract_Stem() 
        {
            // Results are cleared per run, but Output.txt is appended to, so earlier runs stay in
            // the file.
            Processed_Words.Clear();

            //Load Test Data in Hash Table
            Load_Test_HashTable();

            //Load Processing which Contains Rules
            Load_Processing_Words();

            // Hashtable enumeration order is unrelated to input order, so output lines are not in
            // input order.
            IDictionaryEnumerator TestWords = All_TestData.GetEnumerator();

            StringBuilder Local_String = new StringBuilder();
            while (TestWords.MoveNext())
            {
                //Process the text.
                StringBuilder sb = new StringBuilder();

                StringBuilder sb2 = new StringBuilder();

                string Original_Word = TestWords.Key.ToString();

                int Length_of_Word = Original_Word.Length;

                string Stem_Variable = null;

                string prefix = null;

                StringBuilder sb3 = new StringBuilder();

                int Start_Point = 0;
                int End_Point = 0;

                if (Original_Word.Length > 9)
                    End_Point = 9;
                else
                    End_Point = Original_Word.Length - 2;

                // Same shortest-first prefix search and length limits as in the single-word
                // method.
                for (int k = Start_Point; k < End_Point; ++k)
                {
                    string s1 = Original_Word.Substring(Start_Point, k);
                    if (Prefix_Rule.ContainsKey(s1))
                    {
                        if (!Prefix_Exception.ContainsKey(Original_Word))
                        {
                            prefix = s1;
                            int n1 = Original_Word.ToString().Length;
                            int n2 = (n1 - s1.Length);
                            int n3 = s1.Length;

                            if (n2 > 0)
                            {
                                Stem_Variable = Original_Word.Substring(n3, n2);
                                break;
                            }
                            else
                            {
                                prefix = null;
                                Stem_Variable = null;
                            }
                        }
                        else
                        {
                            prefix = null;
                            Stem_Variable = null;
                        }
                    }
                }
                string i;
                if (Stem_Variable != null)
                {
                    i = Stem_Variable;
                }
                else
                {
                    i = Original_Word;
                }
                Length_of_Word = i.Length;

                int Loop_Point = 0;


                string Processed_Word = null;
                string Stem_Post = null;

                Start_Point = Length_of_Word - 7;
                Loop_Point = 0;

                if (Start_Point < 2)
                    Start_Point = 2;

                // Same last-accepted-suffix rule as the single-word method. A later match either
                // replaces or clears the earlier result unless the break is reached.
                for (int j = Start_Point; j < Length_of_Word; ++j)
                {

                    //Checking Post Fix
                    Loop_Point = Length_of_Word - j;
                    string s2 = i.Substring(j, Loop_Point);
                    if (Postfix_Rule.ContainsKey(s2))
                    {
                        if (!Postfix_Exception.ContainsKey(i))
                        {
                            sb3 = new StringBuilder();
                            sb3.Append(s2);
                            sb3.Append('\t');
                            sb3.Append(i.ToString());
                            if (!Postfix_Rule_Exception.ContainsKey(sb3.ToString()))
                            {
                                Stem_Post = s2;
                                int Local_Var1 = i.ToString().Length;
                                int Local_Var2 = (Local_Var1 - s2.Length);

                                if (Local_Var2 > 0)
                                {
                                    string Temp = i.Remove(Local_Var2);
                                    StringBuilder sb4 = new StringBuilder();
                                    sb4.Append(Temp);

                                    if (Add_Alif_Hash.ContainsKey(Temp.ToString()))
                                    {
                                        sb4.Append('ا');
                                    }
                                    else if (Add_Tay_Hash.ContainsKey(Temp.ToString()))
                                    {
                                        sb4.Append('ت');
                                    }
                                    else if (Add_Hay_Hash.ContainsKey(Temp.ToString()))
                                    {
                                        sb4.Append('ہ');
                                    }
                                    else if (Add_Yey_Hash.ContainsKey(Temp.ToString()))
                                    {
                                        sb4.Append('ی');
                                    }

                                    Processed_Word = sb4.ToString();

                                    if (Postfix_Exception.ContainsKey(Processed_Word))
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    Stem_Post = null;
                                    Processed_Word = null;
                                }
                            }
                            else
                            {
                                Stem_Post = null;
                                Processed_Word = null;
                            }
                        }
                        else
                        {
                            Stem_Post = null;
                            Processed_Word = null;
                        }
                    }
                }

                StringBuilder Local_String0 = new StringBuilder();
                StringBuilder Local_String1 = new StringBuilder();

                // Line format when anything was stripped: word, tab, "Prefix: p", tab, "Stem: s",
                // tab, "Postfix: x". A missing prefix or postfix is written as a single space.
                if (prefix != null || Stem_Post != null)
                {
                    Local_String0.Append("Prefix: ");
                    if (prefix != null)
                    {
                        Local_String0.Append(prefix);
                    }
                    else
                        Local_String0.Append(" ");
                    Local_String0.Append("\t");
                    Local_String0.Append("Stem: ");
                    if (Processed_Word != null)
                        Local_String0.Append(Processed_Word.ToString());
                    else
                        Local_String0.Append(i.ToString());
                    Local_String0.Append("\t");
                    Local_String0.Append("Postfix: ");
                    if (Stem_Post != null)
                        Local_String0.Append(Stem_Post.ToString());
                    else
                        Local_String0.Append(" ");
                    Local_String1.Append(Original_Word.ToString());
                    Local_String1.Append('\t');
                    Local_String1.Append(Local_String0.ToString());
                    if (!Processed_Words.ContainsKey(Local_String1.ToString()))
                        Processed_Words.Add(Local_String1, 1);
                }
                else
                {
                    //No Prefix And No Suffixes
                    Local_String1.Append(Original_Word.ToString());
                    Local_String1.Append('\t');
                    Local_String1.Append('\t');
                    Local_String1.Append(Original_Word.ToString());
                    if (!Processed_Words.ContainsKey(Local_String1.ToString()))
                        Processed_Words.Add(Local_String1, 1);
                }
            }

            Write_In_File();
        }

        /// <summary>
        /// Splits the whole input file on spaces, tabs and line breaks, and keeps each distinct
        /// token once. Punctuation stays attached to its token. An empty file gives no words and an
        /// empty output.
        /// </summary>
        private static void Load_Test_HashTable()
        {
            All_TestData.Clear();
            StreamReader in_Stream = new StreamReader(new FileStream(Test_File_Read_Path, FileMode.Open, FileAccess.Read));
            StringBuilder Word_Check = new StringBuilder();
            string Find_line;
            char[] chars = { ' ', '\t', '\n', '\r' };

            Find_line = in_Stream.ReadToEnd();
            string[] Split_Line_By_Space2 = Find_line.Split(chars, StringSplitOptions.RemoveEmptyEntries);

            foreach (string CornerCheck in Split_Line_By_Space2)
            {
                if (!All_TestData.ContainsKey(CornerCheck))
                    All_TestData.Add(CornerCheck, 1);
            }
            in_Stream.Close();
        }

        /// <summary>
        /// Opens Output.txt in append mode, creating it if absent, and writes one line per result
        /// key.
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
                string temp = Display.Key.ToString();
                Out_File.WriteLine(temp.ToString());
            }
            Out_File.Close();
        }

        /// <summary>
        /// The rules file must list its sections in this order: Add_Alif, Add_Tay, Add_Hay,
        /// Add_Yey, Add_Yey_Hay, Postfix_Exception, Prefix_Exception, Postfix_Rule_Exception,
        /// Prefix_Rule, Postfix_Rule. Each section is read until a line containing the next marker.
        /// A missing or misordered marker makes ReadLine return null inside an inner loop, and
        /// Contains then throws. Markers are matched with Contains, so any entry line containing a
        /// marker text ends its section early.
        /// </summary>
        public static void Load_Processing_Words()
        {
            StreamReader in_Stream = new StreamReader(new FileStream(Path, FileMode.Open, FileAccess.Read));
            string line = in_Stream.ReadLine();
            string temp;
            char[] chars;

            while (line != null)
            {
                if (line.Contains("Add_Alif"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    while (!line.Contains("Add_Tay"))
                    {
                        // Only the text before the first tab is kept from each line. Blank lines
                        // are skipped.
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Add_Alif_Hash.ContainsKey(temp))
                                Add_Alif_Hash.Add(temp, 1);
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
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Add_Tay_Hash.ContainsKey(temp))
                                Add_Tay_Hash.Add(temp, 1);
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
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Add_Hay_Hash.ContainsKey(temp))
                                Add_Hay_Hash.Add(temp, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }


                if (line.Contains("Add_Yey"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // This check passes on the Add_Yey_Hay marker line itself, because that line
                    // contains "Add_Yey". The Add_Yey header therefore has to come before it.
                    while (!line.Contains("Add_Yey_Hay"))
                    {
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Add_Yey_Hash.ContainsKey(temp))
                                Add_Yey_Hash.Add(temp, 1);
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
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Add_Yey_Hay_Hash.ContainsKey(temp))
                                Add_Yey_Hay_Hash.Add(temp, 1);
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
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Postfix_Exception.ContainsKey(temp))
                                Postfix_Exception.Add(temp, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Prefix_Exception"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // This section ends at the Postfix_Rule_Exception marker line. Because that
                    // line also contains "Postfix_Rule", the Prefix_Rule loop below relies on it
                    // having been consumed here.
                    while (!line.Contains("Postfix_Rule_Exception"))
                    {
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Prefix_Exception.ContainsKey(temp))
                                Prefix_Exception.Add(temp, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }


                if (line.Contains("Postfix_Rule_Exception"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    string First_Stem = null;
                    StringBuilder sb_sub = new StringBuilder();
                    while (!line.Contains("Prefix_Rule"))
                    {
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            // A line containing '<' starts a group. Its name is the token without
                            // its first and last character, so "<abc>" gives "abc". Every
                            // following plain line is stored as group name, tab, entry. A plain
                            // line before any group line leaves First_Stem null and throws.
                            if (temp.Contains("<"))
                            {
                                First_Stem = temp.Substring(1, temp.Length - 2);
                            }
                            else
                            {
                                sb_sub = new StringBuilder();
                                sb_sub.Append(First_Stem.ToString());
                                sb_sub.Append('\t');
                                sb_sub.Append(temp.ToString());
                                if (!Postfix_Rule_Exception.ContainsKey(sb_sub.ToString()))
                                    Postfix_Rule_Exception.Add(sb_sub.ToString(), 1);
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
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Prefix_Rule.ContainsKey(temp))
                                Prefix_Rule.Add(temp, 1);
                        }
                        line = in_Stream.ReadLine();
                    }
                }

                if (line.Contains("Postfix_Rule"))
                {
                    line = in_Stream.ReadLine();
                    chars = new char[] { '\t', '\n', '\r' };
                    // The last section runs to the end of the file. After it, line is null and the
                    // outer loop ends.
                    while (line != null)
                    {
                        string[] Split_Line_By_Space2 = line.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                        if (Split_Line_By_Space2.Length != 0)
                        {
                            temp = Split_Line_By_Space2[0];
                            if (!Postfix_Rule.ContainsKey(temp))
                                Postfix_Rule.Add(temp, 1);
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
