/*
 * Finds dictionary forms that fit the selected word once one or two of its av() or bA() characters
 * are taken out, and writes new pointed forms back into the same XML dictionary files. Each file
 * is picked by LetterFilePath() from a single leading character and holds f() elements keyed by a
 * letter in their first attribute, G() elements keyed by a word, and F() elements whose text is
 * one pointed form. AddCandidatesWithoutMarks() sends fitting forms to AddCandidate.
 * AddPrefixedCandidatesWithoutMarks() first cuts a one- or two-character prefix taken from nn and
 * sends fitting forms to AddPrefixedForms. StoreSelectedForm() adds the Word selection to its file
 * unless that form is already there, with no and i2 reset and counted up as elements pass.
 */
using System.Linq;
using System.Windows.Forms;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// Fills pv through AddCandidate with forms that fit the normalized word after one av() or
        /// bA() is removed. The rest of the word is looked up in the file of its first character.
        /// An entry is kept when its point pattern, built in stripped, has the expected marker at
        /// the removed mark's position. A word containing aO() anywhere adds nothing, because every
        /// AddCandidate call sits behind the !innerMarked and !endMarked test, although the files
        /// are still read.
        /// </summary>
        private void AddCandidatesWithoutMarks()
        {
            string word;
            // The text is read again here rather than taken from
            // AddPrefixedCandidatesWithoutMarks(), which reads py.Text once for each row of nn.
            word = WordHelper.NormalizeWord(py.Text); // lasiau
            // Without any av() or bA() there is nothing to remove, so the method ends without
            // opening a file.
            if (word.Contains(aksents.jaat.av()) || word.Contains(aksents.jaat.bA()))
            {
                // These flags record where aO() stood before it is removed below; in this method
                // both must stay false for any entry to be added.
                bool endMarked = false;
                bool innerMarked = false;
                // Only the first aO() decides. At index Length - 2 (index 3 of a five-character
                // word) it sets endMarked. At any other index, including the last one, it sets
                // innerMarked, because the else belongs to the inner if.
                if (word != word.Replace(aksents.jaat.aO(), aksents.jaat.e()))
                    if (word.IndexOf(aksents.jaat.aO()) == word.Length - 2) endMarked = true;
                    else innerMarked = true;
                // aO() is removed before counting and walking positions, so every position below
                // indexes the word without it; a five-character word with one aO() is walked as
                // four characters.
                word = word.Replace(aksents.jaat.aO(), aksents.jaat.e());
                char[] letters;
                letters = word.ToArray();
                int letterCount = word.Count();
                // markCount counts av() and bA() characters only; a count of two or more turns on
                // the second-mark search after each first-mark lookup.
                int markCount = 0;
                string stripped;
                string original;
                string entry;
                bool firstKind;
                for (int countIndex = 0; countIndex < letterCount; countIndex++)
                    if (letters[countIndex].ToString() == aksents.jaat.av() || letters[countIndex].ToString() == aksents.jaat.bA())
                        markCount++;
                stripped = aksents.jaat.e();
                // original keeps the aO()-free word so each position starts again from the full
                // word, while word itself is shortened inside the loop.
                original = word;
                for (int position = 0; position < word.Count(); position++)
                {
                    word = original;
                    // Only positions holding av() or bA() lead to a lookup; firstKind is true for
                    // av() and false for bA(), and it later decides whether I() or h() must stand
                    // at that position.
                    if (word.ToArray()[position].ToString() == aksents.jaat.av() || word.ToArray()[position].ToString() == aksents.jaat.bA())
                    {
                        if (word.ToArray()[position].ToString() == aksents.jaat.av()) firstKind = true;
                        else firstKind = false;
                        // Removing the mark gives the lookup word; with a mark at index 1 of four
                        // characters, index 1 of the lookup word now holds what was at index 2.
                        word = word.Remove(position, 1);
                        // As in AddPrefixedCandidatesWithoutMarks(), a one-character word is empty
                        // without its mark, and First() below would throw on it.
                        if (word == aksents.jaat.e()) continue;
                        // The first remaining character picks the file, so every lookup of words
                        // starting with it reads the same file.
                        char firstLetter = word.First();
                        System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                        // Parse lets a file with a DOCTYPE be read, where the reader would
                        // otherwise throw. With XmlResolver null, no external DTD or entity is
                        // fetched.
                        settings.DtdProcessing = System.Xml.DtdProcessing.Parse;
                        settings.XmlResolver = null;
                        System.Xml.XmlReader reader;
                        // The reader stays open until Close() after the whole scan, and that
                        // Close() comes before the second-mark pass opens the file again.
                        reader = System.Xml.XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                        // MoveToContent() stops on the root element, and the first Read() steps
                        // past its start tag, so the root itself is never tested as an f()
                        // element.
                        reader.MoveToContent();
                        // no and i2 are reset here but are not counted up anywhere in this method.
                        no = 0;
                        i2 = 0;
                        // The scan finds an f() element whose first attribute is firstLetter, then
                        // G() elements whose first attribute equals the lookup word with Dx()
                        // turned into av() and DX() into bA(). A key is also refused when that
                        // converted word equals the word with its last character cut off; the
                        // empty check above gives Remove(Length - 1) at least one character.
                        // GetAttribute(0) throws on an element without attributes, so every f()
                        // and G() needs one. The break below leaves only the innermost loop, so
                        // later G() elements keep being tested to the end of the file.
                        while (reader.Read())
                            if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.f())
                                if (reader.GetAttribute(0) == firstLetter.ToString())
                                    while (reader.Read())
                                        if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                            if (reader.GetAttribute(0) == word.Replace(aksents.jaat.Dx(), aksents.jaat.av()).Replace(aksents.jaat.DX(), aksents.jaat.bA()) && word.Replace(aksents.jaat.Dx(), aksents.jaat.av()).Replace(aksents.jaat.DX(), aksents.jaat.bA()) != word.Remove(word.Length - 1, 1))
                                                while (reader.Read())
                                                {
                                                    // Each F() element read after the matched G() is one
                                                    // pointed form of that word.
                                                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.F())
                                                    {
                                                        // ReadElementString() moves the reader past the end
                                                        // tag, so the G() name test below looks at the node
                                                        // that follows this form.
                                                        entry = aksents.jaat.e().Insert(0, reader.ReadElementString());
                                                        // An entry is skipped when replacing aO() or ak()
                                                        // with e() would change it, and every entry is
                                                        // skipped when the word had aO().
                                                        if (!innerMarked)
                                                            if (!endMarked && entry == entry.Replace(aksents.jaat.aO(), aksents.jaat.e()) && entry == entry.Replace(aksents.jaat.ak(), aksents.jaat.e()))
                                                            {
                                                                // stripped turns entry into a pattern of letters and
                                                                // markers: one point becomes J(), two become i(),
                                                                // three become h(), two become I(), and six become
                                                                // H(), which is removed afterwards.
                                                                stripped = entry;
                                                                stripped = stripped.Replace('ְ'.ToString(), aksents.jaat.J());
                                                                stripped = stripped.Replace('ֱ'.ToString(), aksents.jaat.H());
                                                                stripped = stripped.Replace('ֲ'.ToString(), aksents.jaat.H());
                                                                stripped = stripped.Replace('ֳ'.ToString(), aksents.jaat.i());
                                                                stripped = stripped.Replace('ִ'.ToString(), aksents.jaat.h());
                                                                stripped = stripped.Replace('ֵ'.ToString(), aksents.jaat.h());
                                                                stripped = stripped.Replace('ֶ'.ToString(), aksents.jaat.h());
                                                                stripped = stripped.Replace('ַ'.ToString(), aksents.jaat.H());
                                                                stripped = stripped.Replace('ָ'.ToString(), aksents.jaat.i());
                                                                stripped = stripped.Replace('ֹ'.ToString(), aksents.jaat.I());
                                                                stripped = stripped.Replace('ֻ'.ToString(), aksents.jaat.I());
                                                                stripped = stripped.Replace('ּ'.ToString(), aksents.jaat.H());
                                                                stripped = stripped.Replace('ׁ'.ToString(), aksents.jaat.H());
                                                                stripped = stripped.Replace('ׂ'.ToString(), aksents.jaat.H());
                                                                // Once H() is removed, only points mapped to J(),
                                                                // i(), h() or I() still take up an index, and those
                                                                // indexes are compared with position below.
                                                                stripped = stripped.Replace(aksents.jaat.H(), aksents.jaat.e());
                                                                // For each character from '2' to '5', up to three
                                                                // occurrences found before position are removed, one
                                                                // IndexOf at a time, and each removal moves later
                                                                // characters one index left. A fourth occurrence
                                                                // before position stays.
                                                                for (int digit = 2; digit < 6; digit++)
                                                                {
                                                                    if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) > -1)
                                                                        stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                    if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) > -1)
                                                                        stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                    if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) > -1)
                                                                        stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                }
                                                                // stripped must reach past position before IndexOf
                                                                // results are compared with it; with position 2 it
                                                                // needs at least four characters.
                                                                if (stripped.Length > position + 1)
                                                                {
                                                                    // IndexOf returns the first occurrence, so the first
                                                                    // i() must stand at position and the first J() two
                                                                    // places later. With position 1 that is i() at index
                                                                    // 1 and J() at index 3, whichever mark was removed.
                                                                    if (position == stripped.IndexOf(aksents.jaat.i()) && position + 2 == stripped.IndexOf(aksents.jaat.J())) AddCandidate(entry, 2, pv);
                                                                    // This test is separate from the i()/J() test before
                                                                    // it, so an entry that passes both reaches
                                                                    // AddCandidate twice. bA() needs the first h() at
                                                                    // position, and av() needs the first I() there.
                                                                    if (!firstKind && position == stripped.IndexOf(aksents.jaat.h()))
                                                                        AddCandidate(entry, 2, pv);
                                                                    else if (firstKind && position == stripped.IndexOf(aksents.jaat.I()))
                                                                            AddCandidate(entry, 2, pv);
                                                                    // Blue is set whenever pv has any items, whether
                                                                    // this entry added one or an earlier call did.
                                                                    if (pv.Items.Count > 0) pv.ForeColor = System.Drawing.Color.Blue;
                                                                }
                                                            }
                                                    }
                                                    // Any node named G() ends the reading of forms for
                                                    // this word, whatever its type. That covers this
                                                    // word's end tag as well as the next word's start
                                                    // tag.
                                                    if (reader.Name == aksents.jaat.G())
                                                    { break; }
                                                }
                        // Closing here comes before the second-mark pass opens the same file
                        // again.
                        reader.Close();
                        // With two or more marks, one more mark is removed from word, which
                        // already lacks the first one, and both marks must fit the same entry.
                        if (markCount > 1)
                        {
                            // secondPosition starts at 1, so a mark at index 0 of word is never
                            // tried as the second mark. Because each first position runs this
                            // loop, two marks can be tried in both roles.
                            for (int secondPosition = 1; secondPosition < word.Count(); secondPosition++)
                            {
                                string shortened = word;
                                // secondKind is true for av() and false for bA(), the same as
                                // firstKind.
                                if (shortened.ToArray()[secondPosition].ToString() == aksents.jaat.av() || shortened.ToArray()[secondPosition].ToString() == aksents.jaat.bA())
                                {
                                    bool secondKind = false;
                                    if (shortened.ToArray()[secondPosition].ToString() == aksents.jaat.av()) secondKind = true;
                                    else secondKind = false;
                                    // A removal at index 1 or later leaves the first character in
                                    // place, so firstLetter and the file are the same as in the
                                    // first lookup.
                                    shortened = shortened.Remove(secondPosition, 1);
                                    firstLetter = shortened.First();
                                    reader = System.Xml.XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                                    reader.MoveToContent();
                                    no = 0;
                                    i2 = 0;
                                    // This scan compares the G() attribute with shortened
                                    // directly, with no Dx()/DX() conversion and no last-character
                                    // test, and reads F() forms the same way as the first pass.
                                    while (reader.Read())
                                        if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.f())
                                            if (reader.GetAttribute(0) == firstLetter.ToString())
                                                while (reader.Read())
                                                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                                        if (reader.GetAttribute(0) == shortened)
                                                            while (reader.Read())
                                                            {
                                                                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.F())
                                                                {
                                                                    // As before, ReadElementString() leaves the reader
                                                                    // on the node after the form, which the G() test
                                                                    // below checks.
                                                                    entry = aksents.jaat.e().Insert(0, reader.ReadElementString());
                                                                    // The same aO()/ak() filter as the first pass, so a
                                                                    // word that had aO() adds nothing here either.
                                                                    if (!innerMarked)
                                                                        if (!endMarked && entry == entry.Replace(aksents.jaat.aO(), aksents.jaat.e()) && entry == entry.Replace(aksents.jaat.ak(), aksents.jaat.e()))
                                                                        {
                                                                            // The same point table as the first pass, so a given
                                                                            // entry gives the same pattern in both.
                                                                            stripped = entry;
                                                                            stripped = stripped.Replace('ְ'.ToString(), aksents.jaat.J());
                                                                            stripped = stripped.Replace('ֱ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace('ֲ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace('ֳ'.ToString(), aksents.jaat.i());
                                                                            stripped = stripped.Replace('ִ'.ToString(), aksents.jaat.h());
                                                                            stripped = stripped.Replace('ֵ'.ToString(), aksents.jaat.h());
                                                                            stripped = stripped.Replace('ֶ'.ToString(), aksents.jaat.h());
                                                                            stripped = stripped.Replace('ַ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace('ָ'.ToString(), aksents.jaat.i());
                                                                            stripped = stripped.Replace('ֹ'.ToString(), aksents.jaat.I());
                                                                            stripped = stripped.Replace('ֻ'.ToString(), aksents.jaat.I());
                                                                            stripped = stripped.Replace('ּ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace('ׁ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace('ׂ'.ToString(), aksents.jaat.H());
                                                                            stripped = stripped.Replace(aksents.jaat.H(), aksents.jaat.e());
                                                                            // Here an occurrence must also stand at an index
                                                                            // below the digit itself, so '2' is removed only
                                                                            // from index 0 or 1, and '5' only from index 4 or
                                                                            // lower, and always before position.
                                                                            for (int digit = 2; digit < 6; digit++)
                                                                            {
                                                                                if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                    stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                                if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                    stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                                if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                    stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                            }
                                                                            // Both marks must fit. Each test on position for the
                                                                            // first mark wraps the same three tests on
                                                                            // secondPosition for the second: i() with J() two
                                                                            // later, h() for bA(), and I() for av().
                                                                            if (stripped.Length > position + 1)
                                                                            {
                                                                                // First mark passes through the i()/J() rule at
                                                                                // position; the second mark is then tried with all
                                                                                // three rules.
                                                                                if (position == stripped.IndexOf(aksents.jaat.i()) && position + 2 == stripped.IndexOf(aksents.jaat.J()))
                                                                                {
                                                                                    // The length test here guards only the i()/J() check
                                                                                    // on secondPosition; the h() and I() checks run
                                                                                    // without it.
                                                                                    if (stripped.Length > secondPosition + 1)
                                                                                        if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddCandidate(entry, 2, pv);
                                                                                    if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                        AddCandidate(entry, 2, pv);
                                                                                    else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                            AddCandidate(entry, 2, pv);
                                                                                }
                                                                                // This if/else on firstKind is separate from the
                                                                                // i()/J() block above, so one entry can be added
                                                                                // from both blocks as well as from each inner check.
                                                                                if (!firstKind && position == stripped.IndexOf(aksents.jaat.h()))
                                                                                {
                                                                                    if (stripped.Length > secondPosition + 1)
                                                                                        if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddCandidate(entry, 2, pv);
                                                                                    if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                        AddCandidate(entry, 2, pv);
                                                                                    else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                            AddCandidate(entry, 2, pv);
                                                                                }
                                                                                else if (firstKind && position == stripped.IndexOf(aksents.jaat.I()))
                                                                                    {
                                                                                        // Same second-mark checks as in the blocks above,
                                                                                        // reached when the first mark was av() and the first
                                                                                        // I() stands at position.
                                                                                        if (stripped.Length > secondPosition + 1)
                                                                                            if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddCandidate(entry, 2, pv);
                                                                                        if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                            AddCandidate(entry, 2, pv);
                                                                                        else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                                AddCandidate(entry, 2, pv);
                                                                                    }
                                                                                // Blue is set whenever pv holds any item after this
                                                                                // entry.
                                                                                if (pv.Items.Count > 0) pv.ForeColor = System.Drawing.Color.Blue;
                                                                            }
                                                                        }
                                                                }
                                                                // Any node named G() stops the form reading for this
                                                                // word, as in the first pass.
                                                                if (reader.Name == aksents.jaat.G())
                                                                { break; }
                                                            }
                                    // Each second position opens and closes its own reader on the
                                    // same file.
                                    reader.Close();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does what AddCandidatesWithoutMarks() does, once for each row of nn whose first column
        /// is a prefix of the selection. The prefix is cut off before the lookup and passed, with
        /// the second column, to AddPrefixedForms.
        /// </summary>
        private void AddPrefixedCandidatesWithoutMarks()
        {
            // nn.Length counts every cell, so dividing by 2 gives the rows of a two-column array.
            // Each row is tried on its own, and several rows can add forms for the same word.
            for (int index = 0; index < nn.Length / 2; index++)
            {
                string word;
                // The word is read afresh for every row, so the prefix cut for one row does not
                // carry over to the next.
                word = WordHelper.NormalizeWord(py.Text); /// from first label
                // When no av() or bA() is found, this row does nothing and the next row reads the
                // text again.
                if (word.Replace(aksents.jaat.av(), aksents.jaat.e()) != word || word.Replace(aksents.jaat.bA(), aksents.jaat.e()) != word)
                {
                    // In the first pass below these flags do not block entries: endMarked chooses
                    // how unpointedEntry is compared with the key, and innerMarked is handed to
                    // AddPrefixedForms. In the second pass both must be false, as in
                    // AddCandidatesWithoutMarks().
                    bool endMarked = false;
                    bool innerMarked = false;
                    if (word != word.Replace(aksents.jaat.aO(), aksents.jaat.e()))
                    {
                        // As in AddCandidatesWithoutMarks(), only the first aO() decides, and only
                        // index Length - 2 sets endMarked.
                        if (word.IndexOf(aksents.jaat.aO()) == word.Length - 2) endMarked = true;
                        else innerMarked = true;
                    }
                    // Prefix comparison and positions below use the word without aO().
                    word = word.Replace(aksents.jaat.aO(), aksents.jaat.e());
                    char[] letters;
                    letters = word.ToArray();
                    int letterCount = word.Count();
                    int markCount = 0;
                    string stripped;
                    string copy;
                    bool firstKind;
                    char[] prefixLetters;
                    bool singlePrefix, doublePrefix;
                    // markCount covers the whole word, prefix included, so a mark inside the
                    // prefix also counts toward the second pass.
                    for (int countIndex = 0; countIndex < letterCount; countIndex++) if (letters[countIndex].ToString() == aksents.jaat.av() || letters[countIndex].ToString() == aksents.jaat.bA()) markCount++;
                    stripped = aksents.jaat.e();
                    copy = aksents.jaat.e();
                    prefixLetters = nn[index, 0].ToArray();
                    singlePrefix = false;
                    doublePrefix = false;
                    // A one-character prefix needs only the first letter to match. Only a prefix
                    // of one or two characters is ever cut; with three or more, neither flag is
                    // set.
                    if (word.First() == nn[index, 0].First() && nn[index, 0].Count() == 1) singlePrefix = true;
                    // letters[1] is read only when the prefix has at least two characters, after
                    // the count test.
                    if (nn[index, 0].Count() > 1) if (prefixLetters[0] == letters[0] && prefixLetters[1] == letters[1] && nn[index, 0].Count() == 2) doublePrefix = true;
                    if (singlePrefix | doublePrefix)
                    {
                        // word becomes the part after the prefix. For a five-character word and a
                        // two-character prefix, copyIndex runs 0 to 2 and copies letters[2] to
                        // letters[4].
                        word = aksents.jaat.e();
                        for (int copyIndex = 0; copyIndex < letterCount - nn[index, 0].Count(); copyIndex++)
                            word += letters[copyIndex + nn[index, 0].Count()].ToString();
                        // rest keeps the prefix-free word, so position and secondPosition index
                        // the word without its prefix.
                        string rest = word;
                        for (int position = 0; position < word.Count(); position++)
                        {
                            word = rest;
                            if (word.ToArray()[position].ToString() == aksents.jaat.av() || word.ToArray()[position].ToString() == aksents.jaat.bA())
                            {
                                // firstKind is true for av() and false for bA(); only av() needs
                                // the extra I() test below.
                                if (word.ToArray()[position].ToString() == aksents.jaat.av()) firstKind = true;
                                else firstKind = false;
                                word = word.Remove(position, 1);
                                // A one-character rest is empty once its mark is gone and is
                                // skipped, because First() and the key test need a character.
                                if (word != aksents.jaat.e())
                                {
                                    // The file is chosen by the first character after the prefix,
                                    // not by the first character of the whole word.
                                    char firstLetter = word.First();
                                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                                    settings.DtdProcessing = System.Xml.DtdProcessing.Parse;
                                    settings.XmlResolver = null;
                                    System.Xml.XmlReader reader;
                                    reader = System.Xml.XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                                    reader.MoveToContent();
                                    // In this scan no counts f() elements passed and i2 counts G()
                                    // elements read after the f() match; both are copied into the
                                    // TabIndex of oo and oq at a key match.
                                    no = 0;
                                    i2 = 0;
                                    // The loops run to the end of the file, as in
                                    // AddCandidatesWithoutMarks(), because each break leaves only
                                    // the innermost loop.
                                    while (reader.Read())
                                    {
                                        if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.f())
                                        {
                                            if (reader.GetAttribute(0) == firstLetter.ToString())
                                            {
                                                while (reader.Read())
                                                {
                                                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                                    {
                                                        // key keeps the G() attribute, because it is
                                                        // compared both with the lookup word and later with
                                                        // each unpointed entry.
                                                        string key = aksents.jaat.e().Insert(0, reader.GetAttribute(0));
                                                        // A dictionary key written with av() or bA() matches
                                                        // a word typed with Dx() or DX() in their place. The
                                                        // same last-character test as in
                                                        // AddCandidatesWithoutMarks() applies.
                                                        if (key == word.Replace(aksents.jaat.Dx(), aksents.jaat.av()).Replace(aksents.jaat.DX(), aksents.jaat.bA()) && word.Replace(aksents.jaat.Dx(), aksents.jaat.av()).Replace(aksents.jaat.DX(), aksents.jaat.bA()) != word.Remove(word.Length - 1, 1))
                                                        {
                                                            // At a match no is the number of earlier f()
                                                            // elements and i2 the number of G() elements read
                                                            // before this one since the f() match; a later match
                                                            // overwrites both.
                                                            oo.TabIndex = no;
                                                            oq.TabIndex = i2;
                                                            while (reader.Read())
                                                            {
                                                                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.F())
                                                                {
                                                                    // Each F() text is one pointed form; it goes to
                                                                    // AddPrefixedForms unchanged.
                                                                    string entry = aksents.jaat.e().Insert(0, reader.ReadElementString());
                                                                    string unpointedEntry = entry;
                                                                    // Removes each character from U+05B0 to U+05C2,
                                                                    // which is 0xC0 to 0xD2 plus 0x4F0, nineteen code
                                                                    // points in all, so that unpointedEntry can be
                                                                    // compared with key.
                                                                    for (int code = 0xc0; code <= 0xd2; code++) { unpointedEntry = unpointedEntry.Replace(char.ConvertFromUtf32(code + 0x4f0), aksents.jaat.e()); }
                                                                    // letters now holds the entry's characters, not the
                                                                    // word's, and is what AddPrefixedForms receives.
                                                                    letters = entry.ToArray();
                                                                    // An entry of fewer than three characters gets two
                                                                    // copies of the first character of g() added, so one
                                                                    // character becomes three and an empty entry becomes
                                                                    // two.
                                                                    if (letters.Count() < 3)
                                                                    {
                                                                        System.Collections.Generic.List<char> padded = letters.ToList();
                                                                        padded.Add(aksents.jaat.g().First());
                                                                        padded.Add(aksents.jaat.g().First());
                                                                        letters = padded.ToArray(); // todel kad apie trumpus neuzstrigtu 
                                                                    }
                                                                    // stripped starts from the pointed entry, and the
                                                                    // table below turns it into a pattern.
                                                                    stripped = entry;
                                                                    copy = entry;
                                                                    // This table differs from the one in AddCandidatesWithoutMarks() and at 379.
                                                                    // Sheva, tsere and segol go to H(), and hataf qamats
                                                                    // and qamats go to I(). Only I() is tested, at 322.
                                                                    stripped = stripped.Replace('ְ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ֱ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ֲ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ֳ'.ToString(), aksents.jaat.I());
                                                                    stripped = stripped.Replace('ִ'.ToString(), aksents.jaat.h());
                                                                    stripped = stripped.Replace('ֵ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ֶ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ַ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ָ'.ToString(), aksents.jaat.I());
                                                                    stripped = stripped.Replace('ֹ'.ToString(), aksents.jaat.I());
                                                                    stripped = stripped.Replace('ֻ'.ToString(), aksents.jaat.I());
                                                                    stripped = stripped.Replace('ּ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ׁ'.ToString(), aksents.jaat.H());
                                                                    stripped = stripped.Replace('ׂ'.ToString(), aksents.jaat.H());
                                                                    // Only h() and I() markers remain, and only I() is
                                                                    // compared with position.
                                                                    stripped = stripped.Replace(aksents.jaat.H(), aksents.jaat.e());
                                                                    // With endMarked, an entry is used only when its
                                                                    // unpointed text differs from key. Otherwise it is
                                                                    // used only when the two are equal, and for av()
                                                                    // only when the first I() stands at position.
                                                                    if (endMarked)
                                                                    {
                                                                        if (unpointedEntry != key)
                                                                            AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                    }
                                                                    else if (!endMarked)
                                                                        if (unpointedEntry == key)
                                                                        {
                                                                            // For bA() there is no further test. For av(),
                                                                            // comparing the two ToString() results gives the
                                                                            // same answer as comparing the integers, and -1 from
                                                                            // a missing I() never equals a position.
                                                                            if (!firstKind) AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                            else if (firstKind && position.ToString() == stripped.IndexOf(aksents.jaat.I()).ToString()) AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                            // Blue is set only in this branch, so in this pass
                                                                            // an endMarked match leaves the color unchanged.
                                                                            if (pv.Items.Count > 0) pv.ForeColor = System.Drawing.Color.Blue;
                                                                        }
                                                                }
                                                                // Any node named G() ends the form reading for the
                                                                // matched word.
                                                                if (reader.Name == aksents.jaat.G())
                                                                { break; }
                                                            }
                                                        }
                                                        // i2 is counted up for every G() element read after
                                                        // the f() match, matched or not, including any
                                                        // beyond that f() element.
                                                        i2++;
                                                    }
                                                }
                                            }
                                            // For an f() element that does not match, no is
                                            // counted up at once, so at a match no equals the
                                            // number of earlier f() elements.
                                            no++;
                                        }
                                    }
                                    // The reader is closed before the second pass opens the same
                                    // file again.
                                    reader.Close();
                                    // The second pass runs only when the full word, prefix
                                    // included, had two or more marks, and it uses the prefix-free
                                    // word with the first mark removed.
                                    if (markCount > 1)
                                    {
                                        // Starting at 1 keeps the first character, so the file is
                                        // the same as for the first lookup.
                                        for (int secondPosition = 1; secondPosition < word.Count(); secondPosition++)
                                        {
                                            string shortened = word;
                                            if (shortened.ToArray()[secondPosition].ToString() == aksents.jaat.av() || shortened.ToArray()[secondPosition].ToString() == aksents.jaat.bA())
                                            {
                                                bool secondKind = false;
                                                // secondKind is true for av() and false for bA(),
                                                // and chooses between the I() and h() tests for the
                                                // second mark.
                                                if (shortened.ToArray()[secondPosition].ToString() == aksents.jaat.av()) secondKind = true;
                                                else secondKind = false;
                                                shortened = shortened.Remove(secondPosition, 1);
                                                firstLetter = shortened.First();
                                                // Each second position opens and later closes its
                                                // own reader on the file.
                                                reader = System.Xml.XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                                                reader.MoveToContent();
                                                no = 0;
                                                i2 = 0;
                                                // The key here is shortened itself, with no
                                                // Dx()/DX() conversion, and oo and oq are not
                                                // updated in this pass.
                                                while (reader.Read())
                                                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.f())
                                                        if (reader.GetAttribute(0) == firstLetter.ToString())
                                                            while (reader.Read())
                                                                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                                                    if (reader.GetAttribute(0) == shortened)
                                                                        while (reader.Read())
                                                                        {
                                                                            if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.F())
                                                                            {
                                                                                // The same entry handling as the first pass:
                                                                                // unpointedEntry and the padded letters are built,
                                                                                // and letters is what AddPrefixedForms receives.
                                                                                string entry = aksents.jaat.e().Insert(0, reader.ReadElementString());
                                                                                string unpointedEntry = entry;
                                                                                for (int code = 0xc0; code <= 0xd2; code++) { unpointedEntry = unpointedEntry.Replace(char.ConvertFromUtf32(code + 0x4f0), aksents.jaat.e()); }
                                                                                letters = entry.ToArray();
                                                                                if (letters.Count() < 3)
                                                                                {
                                                                                    System.Collections.Generic.List<char> padded = letters.ToList();
                                                                                    padded.Add(aksents.jaat.g().First());
                                                                                    padded.Add(aksents.jaat.g().First());
                                                                                    letters = padded.ToArray(); // todel kad apie trumpus neuzstrigtu 
                                                                                }
                                                                                // In this method the second pass applies the
                                                                                // aO()/ak() filter that the first pass does not, and
                                                                                // its table below matches AddCandidatesWithoutMarks() rather than 298.
                                                                                if (!innerMarked)
                                                                                    if (!endMarked && entry == entry.Replace(aksents.jaat.aO(), aksents.jaat.e()) && entry == entry.Replace(aksents.jaat.ak(), aksents.jaat.e()))
                                                                                    {
                                                                                        // Points map to J(), i(), h() and I() as in
                                                                                        // AddCandidatesWithoutMarks(), and H() is then
                                                                                        // removed.
                                                                                        stripped = entry;
                                                                                        stripped = stripped.Replace('ְ'.ToString(), aksents.jaat.J());
                                                                                        stripped = stripped.Replace('ֱ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace('ֲ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace('ֳ'.ToString(), aksents.jaat.i());
                                                                                        stripped = stripped.Replace('ִ'.ToString(), aksents.jaat.h());
                                                                                        stripped = stripped.Replace('ֵ'.ToString(), aksents.jaat.h());
                                                                                        stripped = stripped.Replace('ֶ'.ToString(), aksents.jaat.h());
                                                                                        stripped = stripped.Replace('ַ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace('ָ'.ToString(), aksents.jaat.i());
                                                                                        stripped = stripped.Replace('ֹ'.ToString(), aksents.jaat.I());
                                                                                        stripped = stripped.Replace('ֻ'.ToString(), aksents.jaat.I());
                                                                                        stripped = stripped.Replace('ּ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace('ׁ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace('ׂ'.ToString(), aksents.jaat.H());
                                                                                        stripped = stripped.Replace(aksents.jaat.H(), aksents.jaat.e());
                                                                                        // The same digit removal as the second pass of
                                                                                        // AddCandidatesWithoutMarks(): each occurrence must
                                                                                        // stand before position and at an index below the
                                                                                        // digit.
                                                                                        for (int digit = 2; digit < 6; digit++)
                                                                                        {
                                                                                            if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                                stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                                            if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                                stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                                            if (stripped.IndexOf(digit.ToString()) < position && stripped.IndexOf(digit.ToString()) < digit && stripped.IndexOf(digit.ToString()) > -1)
                                                                                                stripped = stripped.Remove(stripped.IndexOf(digit.ToString()), 1);
                                                                                        }
                                                                                        // Without braces, this length test covers only the
                                                                                        // i()/J() block that follows; the h() and I() blocks
                                                                                        // below run whatever the length.
                                                                                        if (stripped.Length > position + 1)
                                                                                            if (position == stripped.IndexOf(aksents.jaat.i()) && position + 2 == stripped.IndexOf(aksents.jaat.J()))
                                                                                            {
                                                                                                if (stripped.Length > secondPosition + 1)
                                                                                                    if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                                // A second mark is accepted through i()/J(), through
                                                                                                // h() for bA(), or through I() for av(), and each
                                                                                                // accepted rule makes its own call.
                                                                                                if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                                    AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                                else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                                        AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                            }
                                                                                        // This if/else on firstKind is separate from the
                                                                                        // i()/J() block above, so one entry can reach
                                                                                        // AddPrefixedForms several times.
                                                                                        if (!firstKind && position == stripped.IndexOf(aksents.jaat.h()))
                                                                                        {
                                                                                            if (stripped.Length > secondPosition + 1)
                                                                                                if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                            if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                                AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                            else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                                    AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                        }
                                                                                        else if (firstKind && position == stripped.IndexOf(aksents.jaat.I()))
                                                                                            {
                                                                                                // Second-mark checks used when the first mark was
                                                                                                // av() and the first I() stands at position.
                                                                                                if (stripped.Length > secondPosition + 1)
                                                                                                    if (secondPosition == stripped.IndexOf(aksents.jaat.i()) && secondPosition + 2 == stripped.IndexOf(aksents.jaat.J())) AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                                if (!secondKind && secondPosition == stripped.IndexOf(aksents.jaat.h()))
                                                                                                    AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                                else if (secondKind && secondPosition == stripped.IndexOf(aksents.jaat.I()))
                                                                                                        AddPrefixedForms(nn[index, 0], letters, entry, nn[index, 1], 2, innerMarked, pv);
                                                                                            }
                                                                                        // Blue is set whenever pv has any items after this
                                                                                        // entry.
                                                                                        if (pv.Items.Count > 0) pv.ForeColor = System.Drawing.Color.Blue;
                                                                                    }
                                                                            }
                                                                            // Any node named G() ends form reading for this
                                                                            // word, as in the other scans.
                                                                            if (reader.Name == aksents.jaat.G())
                                                                            { break; }
                                                                        }
                                                // Closing here comes before the next second position
                                                // opens the file again.
                                                reader.Close();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the dictionary file path for one character. The lookups and the save in
        /// StoreSelectedForm() all use it, so a given character always reaches the same file.
        /// </summary>
        public string LetterFilePath(string letter)
        {
            // fileNumber starts at 1, so a character matching none of the 22 values below resolves to the
            // same file as BX().
            int fileNumber = 1;
            // Each of 22 characters gets its own number. The whole string is compared, so a
            // two-character string matches none of them and keeps 1.
            if (letter == aksents.jaat.BX()) fileNumber = 1;
            else if (letter == aksents.jaat.Bx()) fileNumber = 2;
            else if (letter == aksents.jaat.BY()) fileNumber = 3;
            else if (letter == aksents.jaat.By()) fileNumber = 4;
            else if (letter == aksents.jaat.aw()) fileNumber = 5;
            else if (letter == aksents.jaat.av()) fileNumber = 6;
            else if (letter == aksents.jaat.BZ()) fileNumber = 7;
            else if (letter == aksents.jaat.aX()) fileNumber = 8;
            else if (letter == aksents.jaat.Bz()) fileNumber = 9;
            else if (letter == aksents.jaat.bA()) fileNumber = 10;
            else if (letter == aksents.jaat.ba()) fileNumber = 11;
            else if (letter == aksents.jaat.bB()) fileNumber = 12;
            else if (letter == aksents.jaat.bb()) fileNumber = 13;
            else if (letter == aksents.jaat.bC()) fileNumber = 14;
            else if (letter == aksents.jaat.bc()) fileNumber = 15;
            else if (letter == aksents.jaat.bD()) fileNumber = 16;
            else if (letter == aksents.jaat.bd()) fileNumber = 17;
            else if (letter == aksents.jaat.bE()) fileNumber = 18;
            else if (letter == aksents.jaat.be()) fileNumber = 19;
            else if (letter == aksents.jaat.bF()) fileNumber = 20;
            else if (letter == aksents.jaat.aW()) fileNumber = 21;
            else if (letter == aksents.jaat.bf()) fileNumber = 22;
            // The path is nq, then y(), the number and Z(); a letter equal to bA() gives nq + y()
            // + 10 + Z().
            if (0 < fileNumber && fileNumber < 23) return nq + aksents.jaat.y() + fileNumber.ToString() + aksents.jaat.Z();
            else return nq + aksents.jaat.z();
        }

        /// <summary>
        /// Adds the Word selection's pointed text to the dictionary file of its first character.
        /// The form goes under a G() keyed by the text with every listed point replaced by H().
        /// Every path that completes returns true: text without points, a form already stored, and
        /// a form just saved.
        /// </summary>
        private bool StoreSelectedForm()
        {
            // The input is whatever text is selected in the Word application of the add-in.
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            string selected = selection.Text;
            // Cantillation is stripped before the key is built, so both the key and the stored
            // form come from the stripped text.
            selected = WordHelper.StripCantillation(selected);
            string marked = selected;
            // Unlike the lookup tables, every listed point becomes H() here, so the key keeps one
            // H() in each place where a point stood.
            marked = marked.Replace('ְ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֱ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֱ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֲ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֳ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ִ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֵ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֶ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ַ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ָ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֹ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ֻ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ּ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ׁ'.ToString(), aksents.jaat.H());
            marked = marked.Replace('ׂ'.ToString(), aksents.jaat.H());
            // bare drops the H() markers again; it is used only to measure length.
            string bare = marked.Replace(aksents.jaat.H(), aksents.jaat.e());
            // Equal lengths mean no H() was removed, so text without any listed point is neither
            // looked up nor stored. An empty selection ends here as well, which keeps First()
            // below from seeing an empty string.
            if (bare.Length == marked.Length) return true;
            else
            {
                // The first character of the pointed text chooses the file, the same choice the
                // lookups make for the words they read.
                char firstLetter = selected.First();
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                settings.DtdProcessing = System.Xml.DtdProcessing.Parse;
                settings.XmlResolver = null;
                System.Xml.XmlReader reader;
                reader = System.Xml.XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                reader.MoveToContent();
                // Here i2 ends up as the zero-based index of the matching G() element, which is
                // used when inserting below.
                no = 0;
                i2 = 0;
                bool found = false;
                // Only the first f() element whose first attribute is firstLetter is searched, and
                // the break after its loop stops the scan in every case.
                while (reader.Read())
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.f())
                    {
                        if (reader.GetAttribute(0) == firstLetter.ToString())
                        {
                            while (reader.Read())
                                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                {
                                    // The key compared is marked, with its H() markers, not bare.
                                    if (reader.GetAttribute(0) == marked)
                                    {
                                        found = true;
                                        while (reader.Read())
                                        {
                                            // An F() whose text equals selected means the form is
                                            // already stored. The reader is closed and the
                                            // counters reset before returning, and nothing is
                                            // written.
                                            if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.F())
                                                if (reader.ReadElementString() == selected)
                                                {
                                                    reader.Close();
                                                    no = 0;
                                                    i2 = 0;
                                                    return true;
                                                }
                                            // Reaching the next G() start tag or this word's end
                                            // tag ends the search among this word's forms.
                                            if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == aksents.jaat.G())
                                            { break; }
                                        }
                                        // After the matched G() has been read, i2 still holds the
                                        // number of G() elements before it.
                                        break;
                                    }
                                    // i2 is counted up only for G() elements that do not match,
                                    // because a match leaves through break first.
                                    i2++;
                                }
                            break;
                        }
                        // Only f() elements that do not match count toward no, because the
                        // matching one ends with break.
                        no++;
                    }
                // The reader must be closed here, because the same file is loaded and then saved
                // below.
                reader.Close();
                // The whole file is loaded so elements can be inserted and written back; with
                // XmlResolver null, no external resource is fetched.
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                document.XmlResolver = null;
                document.Load(LetterFilePath(firstLetter.ToString()));
                System.Xml.XmlElement wordElement = document.CreateElement(aksents.jaat.G());
                System.Xml.XmlElement formElement = document.CreateElement(aksents.jaat.F());
                // aY() holds the key. The lookups read attribute 0, so the key is found only while
                // aY() is the first attribute of the G() element.
                wordElement.SetAttribute(aksents.jaat.aY(), marked);
                formElement.SetAttribute(aksents.jaat.Dy(), aksents.jaat.ac());
                formElement.InnerText = selected;
                // New data always goes under the first f() element in the file, not the one
                // matched by attribute, so the file needs at least one f() element.
                System.Xml.XmlNodeList letterNodes = document.GetElementsByTagName(aksents.jaat.f());
                System.Xml.XmlNode letterNode = letterNodes.Item(0);
                // XmlDocument drops insignificant whitespace by default, so child i2 is the
                // matched G() when the searched f() is the first one and all its children are G()
                // elements.
                if (found)
                {
                    System.Xml.XmlNodeList wordNodes = letterNode.ChildNodes;
                    System.Xml.XmlNode wordNode = wordNodes.Item(i2);
                    // PrependChild puts the new form first, so later scans in document order meet
                    // it before the older forms.
                    wordNode.PrependChild(formElement);
                }
                else
                {
                    wordElement.AppendChild(formElement);
                    // A new G() with its one F() is placed first under the f() element, ahead of
                    // every existing word.
                    letterNode.PrependChild(wordElement);
                }
                // Saving overwrites the file that LetterFilePath() gives for this character, the
                // same file the lookups read.
                document.Save(LetterFilePath(firstLetter.ToString()));
                return true;
            }
        }
    }
}
