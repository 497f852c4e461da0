using System;
using Stemmer_;

// Batch run over Input.txt, then each word given on the command line stemmed with the rules that
// the batch run loaded.
Stemmer.Extract_Stem();
foreach (string word in args)
{
    string prefix = null, postfix = null, stem = null;
    Stemmer.Extract_Stem(word, ref prefix, ref postfix, ref stem);
    Console.WriteLine(word + "\tPrefix: " + prefix + "\tStem: " + stem + "\tPostfix: " + postfix);
}
