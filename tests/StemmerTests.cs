/*
 * xUnit tests drive the static Stemmer through its rules loader, its single-word Extract_Stem
 * overload and its batch overload. Each test instance copies the built Processing.txt to the Rules
 * path and makes a new temporary folder the working directory. Dispose puts the old working
 * directory back and deletes the folder. Most tests load the rules before stemming single words,
 * while the batch test calls only Extract_Stem().
 */
using System;
using System.IO;
using System.Linq;
using Stemmer_;
using Xunit;

// The rule tables are static and the working directory belongs to the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stemmer_.Tests
{
    /// <summary>
    /// Each test runs in a new temporary folder holding the shipped rules file under its fixed
    /// name, made the working directory.
    /// </summary>
    public class StemmerTests : IDisposable
    {
        private const string Rules = @"C:\For Code Files\Processing.txt";
        private const string Input = @"C:\For Code Files\Input.txt";
        private const string Output = @"C:\For Code Files\\Output.txt";
        private readonly string Folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Captured when the instance is created, before the constructor changes the working
        /// directory, so Dispose can restore the directory as it was.
        /// </summary>
        private readonly string Previous = Directory.GetCurrentDirectory();

        public StemmerTests()
        {
            // The copy comes from the rules file shipped beside the test assembly, so each test
            // starts from the same rules even after Rules_file_whose_markers_stop_short_throws
            // overwrites them.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Processing.txt"), Path.Combine(Folder, Rules));
            Directory.SetCurrentDirectory(Folder);
        }

        public void Dispose()
        {
            // Restoring first means the folder is no longer the working directory when it is
            // deleted.
            Directory.SetCurrentDirectory(Previous);
            Directory.Delete(Folder, true);
        }

        private static string[] Stem(string word)
        {
            // Prefix and postfix start as "unset", so a null in an expected triple shows that
            // Extract_Stem itself wrote null there.
            string prefix = "unset", postfix = "unset", stem = null;
            Stemmer.Extract_Stem(word, ref prefix, ref postfix, ref stem);
            return new[] { prefix, stem, postfix };
        }

        [Fact]
        public void Load_then_stem_strips_prefix_and_suffix()
        {
            Stemmer.Load_Processing_Words();
            Assert.Equal(new[] { "بے", "گھر", "وں" }, Stem("بےگھروں"));
        }

        [Fact]
        public void Batch_appends_one_line_per_distinct_word()
        {
            // The input mixes runs of spaces, blank lines, a tab, CRLF and a repeated لڑکوں, yet
            // four output lines are expected: whitespace splits words and a repeated word is
            // written once.
            File.WriteAllText(Input, "بےگھروں   لڑکوں\n\n\n  نام\tبےکار\r\nلڑکوں\n");
            string[] expected =
            {
                "بےگھروں\tPrefix: بے\tStem: گھر\tPostfix: وں",
                "لڑکوں\tPrefix:  \tStem: لڑکا\tPostfix: وں",
                "نام\t\tنام",
                "بےکار\tPrefix: بے\tStem: کار\tPostfix:  ",
            };

            Stemmer.Extract_Stem();
            // Both sides are sorted, so only the set of lines is checked and not the order they
            // were written in.
            Assert.Equal(expected.OrderBy(l => l), File.ReadAllLines(Output).OrderBy(l => l));

            Stemmer.Extract_Stem();
            // A second run appends to Output rather than replacing it, so every expected line now
            // appears twice.
            Assert.Equal(expected.Concat(expected).OrderBy(l => l), File.ReadAllLines(Output).OrderBy(l => l));
        }

        [Theory]
        [InlineData("لڑکوں", "لڑکا", "وں")]
        [InlineData("حرکات", "حرکت", "ات")]
        [InlineData("بچوں", "بچہ", "وں")]
        // کہان takes back ی; the restored کہانی is in Postfix_Exception, so یاں is kept over اں.
        [InlineData("کہانیاں", "کہانی", "یاں")]
        public void Suffix_stripping_restores_the_listed_final_letter(string word, string stem, string postfix)
        {
            Stemmer.Load_Processing_Words();
            Assert.Equal(new[] { null, stem, postfix }, Stem(word));
        }

        [Fact]
        public void Restored_stem_in_Postfix_Exception_keeps_the_longer_suffix()
        {
            Stemmer.Load_Processing_Words();
            // Without the stop, ات would follow and leave ضروری.
            Assert.Equal(new[] { null, "ضرورت", "یات" }, Stem("ضروریات"));
        }

        [Fact]
        public void Exception_lists_keep_words_whole()
        {
            Stemmer.Load_Processing_Words();
            Assert.Equal(new string[] { null, "بازار", null }, Stem("بازار"));   // Prefix_Exception, else با
            Assert.Equal(new string[] { null, "نہیں", null }, Stem("نہیں"));     // Postfix_Exception, else یں
            Assert.Equal(new string[] { null, "برسات", null }, Stem("برسات"));   // <ات> group, else ات
        }

        [Fact]
        public void Three_letter_word_is_not_reduced_by_a_prefix()
        {
            Stemmer.Load_Processing_Words();
            Assert.Equal(new string[] { null, "نام", null }, Stem("نام"));
        }

        [Fact]
        public void Rules_file_whose_markers_stop_short_throws()
        {
            File.WriteAllText(Rules, "Add_Alif\nAdd_Tay\n");
            // A rules file that has only two of its markers makes loading throw
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Stemmer.Load_Processing_Words());
        }
    }
}
