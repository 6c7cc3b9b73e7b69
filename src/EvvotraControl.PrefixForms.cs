/*
 * Derives pointed Hebrew spellings of word with prefix attached, choosing the prefix's points from
 * the points that follow the word's first character. The single method reads letters[0],
 * letters[1] and letters[2] and branches on which ia.ic string prefix equals. It then appends a
 * vowel, and for some prefixes a dagesh, to the prefix, and may delete the point at index 1 or 2
 * of word or insert a dagesh at index 1. Each result goes straight to AddCandidate with level and
 * resultList unchanged, so the branch taken fixes how many spellings a list receives and in what
 * order. The separated flag picks one of two parallel trees: the first puts the ia.ic.aO() string
 * between pointed prefix and word, the second joins them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using Microsoft.Office.Tools.Ribbon;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// Builds every pointed spelling of prefix plus word for one prefix and passes each one to
        /// AddCandidate with level and resultList. One call can pass on zero, one
        /// or several spellings. letters must hold at least three characters, because letters[1]
        /// and letters[2] are read on every path and a shorter array throws
        /// IndexOutOfRangeException. The Remove and Insert calls on word use the same indexes that
        /// are tested on letters, so letters is expected to hold word's characters in the same
        /// order.
        /// </summary>
        private void AddPrefixedForms(string prefix, char[] letters, string word, string vocalizedPrefix, int level, bool separated, ListBox resultList)
        {
            // The first early exit is tested only on arrays longer than three. So a
            // three-character word whose first character matches ia.ic.av() and is followed by
            // sheva and dagesh still produces spellings.
            if (letters.Length > 3)
            {
                // Leaves without passing anything to AddCandidate when letters[0] matches
                // ia.ic.av() and is followed by sheva (U+05B0) and then dagesh (U+05BC). This
                // applies in both separated and joined mode, for every prefix.
                if (letters[0].ToString() == ia.ic.av() && letters[1] == 'ְ' && letters[2] == 'ּ')
                    return;
            }
            // This exit has no length guard, so it reads indexes 1 and 2 even for a three-element
            // array. A word starting with the ia.ic.aW() string, shin dot (U+05C1) and segol
            // (U+05B6) yields no spelling for any prefix.
            if (letters[0].ToString() == ia.ic.aW() && letters[1] == 'ׁ' && letters[2] == 'ֶ')
                return;
            // Every string built in this branch has ia.ic.aO() between the pointed prefix and
            // word. The else branch at the bottom makes nearly the same decisions without it; the
            // places where the two trees differ are noted there.
            if (separated == true)
            {
                // Here prefix equals ia.ic.av(), and every spelling is rebuilt from ia.ic.av()
                // plus one point. Every path through this block ends in exactly one AddCandidate
                // call, so this prefix always yields one spelling.
                if (prefix == ia.ic.av())
                {
                    // First case: a sheva sits at index 1 or 2, or letters[0] matches one of Bx,
                    // av, bb or bd. Sheva, hataf and dagesh are tested in this order, so a word
                    // matching several of them is handled by the earliest test only.
                    if (letters[1] == 'ְ' || letters[2] == 'ְ' || letters[0].ToString() == ia.ic.Bx() || letters[0].ToString() == ia.ic.av() || letters[0].ToString() == ia.ic.bb() || letters[0].ToString() == ia.ic.bd())
                    {
                        // With a bA first character the prefix takes hiriq (U+05B4), which stands
                        // in for the word's sheva. Example: word L, U+05B0, M with L matching bA
                        // gives ia.ic.av(), hiriq, ia.ic.aO(), L, M.
                        if (letters[0].ToString() == ia.ic.bA())
                        {
                            if (letters[1] == 'ְ')
                            {
                                AddCandidate(ia.ic.av() + 'ִ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                            }
                            else if (letters[2] == 'ְ')
                            {
                                // The sheva is at index 2 instead, so Remove(2, 1) deletes it and
                                // the point at index 1 stays.
                                AddCandidate(ia.ic.av() + 'ִ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            }
                            else
                            {
                                // Neither index 1 nor index 2 holds a sheva, so nothing is removed
                                // and the prefix itself takes the sheva.
                                AddCandidate(ia.ic.av() + 'ְ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }

                        }
                        else
                        {
                            // For any other first character the point after the prefix is a dagesh
                            // (U+05BC). A dagesh already in word at index 1, or failing that at
                            // index 2, is deleted. Index 1 is checked first, so when both hold
                            // one, only index 1 loses it.
                            if (letters[1] == 'ּ')
                            {
                                AddCandidate(ia.ic.av() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                            }
                            else if (letters[2] == 'ּ')
                            {
                                AddCandidate(ia.ic.av() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            }
                            else
                            {
                                // No dagesh at index 1 or 2: word keeps all its points, and the
                                // prefix's dagesh is the only one added.
                                AddCandidate(ia.ic.av() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }
                        }

                    }
                    else if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                    {
                        // Second case: a hataf at index 1, where 1457, 1458 and 1459 are U+05B1
                        // hataf segol, U+05B2 hataf patah and U+05B3 hataf qamats. The prefix
                        // takes the matching full vowel (segol, patah or qamats), and a dagesh
                        // (1468) at index 2 is removed. Example: L, U+05B2, U+05BC, M gives
                        // ia.ic.av(), patah, ia.ic.aO(), L, U+05B2, M.
                        if (letters[1] == 1457)
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ֶ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                        else if (letters[1] == 1458)
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ַ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                        else
                        {
                            // Only 1459 reaches this else, so the prefix takes qamats (U+05B8).
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ָ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                        }
                    }
                    else if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                    {
                        // Third case mirrors the second with the indexes swapped: the hataf is at
                        // index 2, so the dagesh is looked for and removed at index 1.
                        if (letters[2] == 1457)
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ֶ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                        else if (letters[2] == 1458)
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ַ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                        else
                        {
                            // Only a hataf qamats at index 2 reaches here, and it is again matched
                            // by a qamats on the prefix.
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ָ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                        }
                    }
                    else
                    {
                        // Last case, with no sheva, hataf or listed first character: the prefix
                        // takes sheva. A dagesh at index 1 is removed first; only if index 1 holds
                        // none is index 2 considered.
                        if (letters[1] == 1468)
                            AddCandidate(ia.ic.av() + 'ְ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                        else
                        {
                            // 1493 is U+05D5, the letter vav. With it at index 1, a dagesh at
                            // index 2 stays in word. Example: L, U+05D5, U+05BC, M is passed whole
                            // after ia.ic.av(), sheva and ia.ic.aO().
                            if (letters[2] == 1468 && letters[1] != 1493)
                                AddCandidate(ia.ic.av() + 'ְ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ְ'.ToString() + ia.ic.aO() + word, level, resultList);
                        }
                    }
                }
                else
                {
                    // Three prefixes share this block. Bx and ba put a dagesh right after their
                    // vowel, bB does not, and otherwise the two sub-blocks make the same choices.
                    if (prefix == ia.ic.Bx() || prefix == ia.ic.ba() || prefix == ia.ic.bB())
                    {
                        // Bx and ba run in two parts: a vowel chain that adds one spelling or
                        // none, then a first-character check that always adds exactly one. A word
                        // therefore yields one or two spellings, passed in that order.
                        if (prefix == ia.ic.Bx() || prefix == ia.ic.ba())
                        {
                            // A sheva at index 1 or 2 gives hiriq plus dagesh after prefix. For a
                            // bA first character Remove(1, 1) deletes index 1, even when the sheva
                            // was at index 2. A hiriq (1460) at index 2 gives the same prefix
                            // points. A bA first character then again loses index 1; any other has
                            // its index 1 replaced by a sheva, so L, U+05BC, U+05B4, M becomes L,
                            // U+05B0, U+05B4, M.
                            if (letters[1] == 'ְ' || letters[2] == 'ְ')
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                            else if (letters[2] == 1460)
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1).Insert(1, 'ְ'.ToString()), level, resultList);
                            else
                            {
                                // A hataf at index 1 gives the matching full vowel plus dagesh
                                // after prefix, and a dagesh at index 2 of word is removed.
                                if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                                    if (letters[1] == 1457)
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    else if (letters[1] == 1458)
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    else
                                    {
                                        // Only 1459 reaches this else, so qamats with dagesh is
                                        // used.
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ָ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ָ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                else
                                {
                                    // A hataf at index 2 gives the same vowel choice, with the
                                    // dagesh now looked for and removed at index 1.
                                    if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                                    {
                                        if (letters[2] == 1457)
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        else if (letters[2] == 1458)
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        else
                                        {
                                            // Only a hataf qamats at index 2 arrives here, giving
                                            // qamats plus dagesh after prefix.
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ָ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ָ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        }
                                    }
                                    else
                                    {
                                        // With no sheva, hiriq or hataf, prefix takes sheva plus
                                        // dagesh only when word already has a dagesh. The dagesh
                                        // is removed at index 1, or at index 2 unless letters[1]
                                        // equals the ia.ic.av() string. With no dagesh at either
                                        // index this chain adds nothing, and only the check below
                                        // contributes.
                                        if (letters[1] == 1468)
                                            AddCandidate(prefix + 'ְ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                        else if (letters[2] == 1468)
                                            if (letters[1].ToString() != ia.ic.av())
                                                AddCandidate(prefix + 'ְ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ְ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                }
                            }
                            // This check runs whatever the chain above did and always adds one
                            // spelling chosen by letters[0]. BX, aw, aX, bD and bF get a fixed
                            // vowel; any other first character gets patah.
                            if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                            {
                                // BX, bD and bF take qamats plus dagesh, with word unchanged.
                                if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                {
                                    AddCandidate(prefix + 'ָ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                                else if (letters[0].ToString() == ia.ic.aX())
                                {
                                    // For aX, a qamats (1464) or hataf qamats (1459) at index 1
                                    // selects segol; anything else selects patah.
                                    if (letters[1] == 1464 || letters[1] == 1459)
                                    {
                                        AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                    else
                                    {
                                        AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                }
                                else if (letters[0].ToString() == ia.ic.aw())
                                    if (letters[1] == 1464)
                                    {
                                        // For aw only a qamats at index 1 leads to segol; a hataf
                                        // qamats there falls through to patah, unlike aX.
                                        AddCandidate(prefix + 'ֶ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                    else
                                    {
                                        AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                            }
                            else
                            {
                                // && binds tighter than ||, so this holds when letters[1] is a
                                // dagesh, or when letters[2] is a dagesh and letters[1] differs
                                // from the ia.ic.av() string. When it holds, patah plus dagesh is
                                // prefixed to word as it is.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                {
                                    AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                                else
                                {
                                    // word lacks a dagesh by the test above, so one is inserted at
                                    // index 1, right after its first character, and the rest
                                    // shifts right. Example: L, M becomes prefix, patah, dagesh,
                                    // ia.ic.aO(), L, U+05BC, M.
                                    AddCandidate(prefix + 'ַ'.ToString() + 'ּ'.ToString() + ia.ic.aO() + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                }

                            }
                        }
                        else
                        {
                            // bB follows the same two parts as Bx and ba but with the vowel alone
                            // after prefix. 1456 and 1460 are the sheva and hiriq tested there as
                            // character literals.
                            if (letters[1] == 1456 || letters[2] == 1456)
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word, level, resultList);
                            else if (letters[2] == 1460)
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word.Remove(1, 1).Insert(1, 'ְ'.ToString()), level, resultList);
                            else
                            {
                                // A hataf at index 1 gives its matching full vowel, and a dagesh
                                // at index 2 is removed.
                                if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                                    if (letters[1] == 1457)
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    else if (letters[1] == 1458)
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    else
                                    {
                                        // Only hataf qamats reaches here, so the vowel is qamats.
                                        if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                else
                                {
                                    // A hataf at index 2 mirrors the case above, with the dagesh
                                    // removed at index 1.
                                    if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                                    {
                                        if (letters[2] == 1457)
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        else if (letters[2] == 1458)
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        else
                                        {
                                            // Only a hataf qamats at index 2 arrives here, so
                                            // prefix takes qamats.
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                        }
                                    }
                                    else
                                    {
                                        // This last step always calls AddCandidate, and it removes
                                        // a dagesh at index 2 without testing letters[1]. So for
                                        // separated bB the vowel chain always contributes one
                                        // spelling, while the Bx and ba chain may add none.
                                        if (letters[1] == 1468)
                                            AddCandidate(prefix + 'ְ'.ToString() + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                                        else if (letters[2] == 1468)
                                            AddCandidate(prefix + 'ְ'.ToString() + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                                        else
                                            AddCandidate(prefix + 'ְ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                }
                            }
                            // Second bB spelling, chosen by letters[0] with the same vowels as for
                            // Bx and ba but without the dagesh after prefix.
                            if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                            {
                                if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                {
                                    // BX, bD and bF take qamats.
                                    AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                                else if (letters[0].ToString() == ia.ic.aX())
                                {
                                    // aX with qamats or hataf qamats at index 1 takes segol,
                                    // otherwise patah.
                                    if (letters[1] == 1464 || letters[1] == 1459)
                                    {
                                        AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                    else
                                    {
                                        AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                }
                                else if (letters[0].ToString() == ia.ic.aw())
                                    if (letters[1] == 1464)
                                    {
                                        // aw takes segol only after a qamats at index 1.
                                        AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                    else
                                    {
                                        AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                            }
                            else
                            {
                                // Same precedence as before: a patah spelling is added only when
                                // word already has a dagesh. Otherwise this part adds nothing, so
                                // separated bB yields one or two spellings.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                {
                                    AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                            }
                        }
                    }
                    else if (prefix == ia.ic.aw())
                    {
                        // For aw the count of calls depends on letters[0] and letters[1], and the
                        // same string can be passed twice. AddCandidate receives every call as
                        // made.
                        if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                        {
                            // A bF first character always gets qamats first, then a second
                            // spelling.
                            if (letters[0].ToString() == ia.ic.bF())
                            {
                                AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                // The second bF spelling is patah when index 1 holds a sheva,
                                // hataf patah (U+05B2) otherwise.
                                if (letters[1] == 1456)
                                    AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                else
                                    AddCandidate(prefix + 'ֲ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }
                            else
                            {
                                // For BX, aw, aX and bD, segol is added after a qamats at index 1,
                                // or for aX followed by a hataf qamats. A patah spelling follows
                                // in every case, then qamats for bD without qamats at index 1 and
                                // always for BX. Example: BX followed by qamats yields segol,
                                // patah and qamats, three calls.
                                if (letters[1] == 1464)
                                {
                                    AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                                if (letters[0].ToString() == ia.ic.aX() && letters[1] == 1459)
                                {
                                    AddCandidate(prefix + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                                // Unconditional within this else, so each of BX, aw, aX and bD
                                // gets a patah spelling.
                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                                if (letters[0].ToString() == ia.ic.bD())
                                {
                                    if (letters[1] != 1464)
                                    {
                                        AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                    }
                                }
                                if (letters[0].ToString() == ia.ic.BX())
                                {
                                    AddCandidate(prefix + 'ָ'.ToString() + ia.ic.aO() + word, level, resultList);
                                }
                            }

                        }
                        else
                        {
                            // Any other first character gives exactly two calls. The first is
                            // patah when a sheva is at index 1 or 2, hataf patah otherwise. The
                            // second is always patah, with a dagesh inserted at index 1 when word
                            // has none.
                            if (letters[1] == 1456 || letters[2] == 1456)
                            {
                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }
                            else
                            {
                                AddCandidate(prefix + 'ֲ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }
                            // Same precedence as before. Example: L, U+05BC, U+05B0, M gives patah
                            // from the sheva test and patah again here, so the identical string is
                            // passed twice.
                            if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                            {
                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word, level, resultList);
                            }
                            else
                            {
                                AddCandidate(prefix + 'ַ'.ToString() + ia.ic.aO() + word.Insert(1, 'ּ'.ToString()), level, resultList);
                            }
                        }
                    }
                    else if (prefix == ia.ic.aW())
                    {
                        // For aW with one of the five listed first characters, a single spelling:
                        // shin dot and segol after prefix, with word unchanged.
                        if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                        {

                            // The shin dot and segol both go before the value of ia.ic.aO(), as in
                            // every other separated spelling.
                            AddCandidate(prefix + 'ׁ'.ToString() + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                        }
                        else
                        {
                            // Count() on the array equals its Length, so a three-character word
                            // gets no aW spelling on this path. Longer ones get a dagesh inserted
                            // at index 1 unless word already has one.
                            if (letters.Count() > 3)
                            {
                                // Dagesh test with the same precedence as for Bx and ba; only the
                                // insertion differs between the two calls.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                    AddCandidate(prefix + 'ׁ'.ToString() + 'ֶ'.ToString() + ia.ic.aO() + word, level, resultList);
                                else
                                    AddCandidate(prefix + 'ׁ'.ToString() + 'ֶ'.ToString() + ia.ic.aO() + word.Insert(1, 'ּ'.ToString()), level, resultList);
                            }
                        }
                    }
                    else if (prefix == ia.ic.bb())
                    {
                        // bb yields exactly one spelling: tsere (U+05B5) for the five listed first
                        // characters, hiriq for the rest.
                        if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                        {
                            AddCandidate(prefix + 'ֵ'.ToString() + ia.ic.aO() + word, level, resultList);
                        }
                        else
                        {
                            // A bA first character followed by sheva keeps word whole after hiriq.
                            // Other first characters get a dagesh inserted at index 1 unless word
                            // already has one at index 1 or 2.
                            if (letters[0].ToString() == ia.ic.bA() && letters[1] == 1456)
                                AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word, level, resultList);
                            else
                            {
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word, level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word.Insert(1, 'ּ'.ToString()), level, resultList);
                            }
                        }
                    }
                    else if (prefix == ia.ic.By())
                    {
                        // By adds hiriq when a sheva is at index 1 or 2, and sheva otherwise; word
                        // is never changed.
                        if (letters[1] == 1456 || letters[2] == 1456)
                            AddCandidate(prefix + 'ִ'.ToString() + ia.ic.aO() + word, level, resultList);
                        else
                            AddCandidate(prefix + 'ְ'.ToString() + ia.ic.aO() + word, level, resultList);
                    }
                    else
                    {
                        // Any other prefix uses vocalizedPrefix as given and adds no points of its
                        // own. It only strips a dagesh from word: at index 1 first, then at index
                        // 2 unless letters[1] is U+05D5.
                        if (letters[1] == 1468)
                            AddCandidate(vocalizedPrefix + ia.ic.aO() + word.Remove(1, 1), level, resultList);
                        else
                        {
                            if (letters[2] == 1468 && letters[1] != 1493)
                                AddCandidate(vocalizedPrefix + ia.ic.aO() + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(vocalizedPrefix + ia.ic.aO() + word, level, resultList);
                        }
                    }
                }
            }
            else
            {
                // Joined mode repeats the separated tree without ia.ic.aO(), so each spelling is
                // the pointed prefix directly followed by word.
                if (prefix == ia.ic.av())
                {
                    // Mirrors the separated ia.ic.av() block case for case, and each path again
                    // makes exactly one AddCandidate call.
                    if (letters[1] == 1456 || letters[2] == 1456 || letters[0].ToString() == ia.ic.Bx() || letters[0].ToString() == ia.ic.av() || letters[0].ToString() == ia.ic.bb() || letters[0].ToString() == ia.ic.bd())
                        if (letters[0].ToString() == ia.ic.bA())
                            if (letters[1] == 1456)
                                AddCandidate(ia.ic.av() + 'ִ' + word.Remove(1, 1), level, resultList);
                            else if (letters[2] == 1456)
                                AddCandidate(ia.ic.av() + 'ִ' + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ְ' + word, level, resultList);
                        else
                        {
                            // Dagesh after ia.ic.av(), taking over a dagesh from index 1, or else
                            // index 2, of word.
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ּ' + word.Remove(1, 1), level, resultList);
                            else if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ּ' + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ּ' + word, level, resultList);
                        }
                    else if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                    {
                        // A hataf at index 1 gives segol, patah or qamats, and a dagesh at index 2
                        // is removed.
                        if (letters[1] == 1457)
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ֶ' + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ֶ' + word, level, resultList);
                        else if (letters[1] == 1458)
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ַ' + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ַ' + word, level, resultList);
                        else
                            if (letters[2] == 1468)
                                AddCandidate(ia.ic.av() + 'ָ' + word.Remove(2, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ָ' + word, level, resultList);
                    }
                    else if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                    {
                        // A hataf at index 2 mirrors the previous case, with the dagesh removed at
                        // index 1.
                        if (letters[2] == 1457)
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ֶ' + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ֶ' + word, level, resultList);
                        else if (letters[2] == 1458)
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ַ' + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ַ' + word, level, resultList);
                        else
                            if (letters[1] == 1468)
                                AddCandidate(ia.ic.av() + 'ָ' + word.Remove(1, 1), level, resultList);
                            else
                                AddCandidate(ia.ic.av() + 'ָ' + word, level, resultList);
                    }
                    else
                        if (letters[1] == 1468)
                            AddCandidate(ia.ic.av() + 'ְ' + word.Remove(1, 1), level, resultList);
                        else if (letters[2] == 1468 && letters[1] != 1493)
                            AddCandidate(ia.ic.av() + 'ְ' + word.Remove(2, 1), level, resultList);
                        else
                            AddCandidate(ia.ic.av() + 'ְ' + word, level, resultList);
                }
                else
                    if (prefix == ia.ic.Bx() || prefix == ia.ic.ba() || prefix == ia.ic.bB())
                    {
                        // Joined Bx and ba keep the two parts: a vowel chain that may add nothing,
                        // then a first-character spelling that is always added.
                        if (prefix == ia.ic.Bx() || prefix == ia.ic.ba())
                        {
                            // prefix is a string, so prefix + 'ִ' + 'ּ' appends the two characters
                            // left to right instead of adding their code values.
                            if (letters[1] == 1456 || letters[2] == 1456)
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ' + 'ּ' + word, level, resultList);
                            else
                                if (letters[2] == 1460)
                                    if (letters[0].ToString() == ia.ic.bA())
                                        AddCandidate(prefix + 'ִ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                    else
                                        AddCandidate(prefix + 'ִ' + 'ּ' + word.Remove(1, 1).Insert(1, 'ְ'.ToString()), level, resultList);
                                else
                                {
                                    // A hataf at index 1 gives its full vowel plus dagesh,
                                    // removing a dagesh at index 2.
                                    if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                                        if (letters[1] == 1457)
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ֶ' + 'ּ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ֶ' + 'ּ' + word, level, resultList);
                                        else if (letters[1] == 1458)
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ַ' + 'ּ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ַ' + 'ּ' + word, level, resultList);
                                        else
                                        {
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ָ' + 'ּ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ָ' + 'ּ' + word, level, resultList);
                                        }
                                    else
                                    {
                                        // A hataf at index 2 gives its full vowel plus dagesh,
                                        // removing a dagesh at index 1.
                                        if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                                        {
                                            if (letters[2] == 1457)
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ֶ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ֶ' + 'ּ' + word, level, resultList);
                                            else if (letters[2] == 1458)
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ַ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ַ' + 'ּ' + word, level, resultList);
                                            else
                                            {
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ָ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ָ' + 'ּ' + word, level, resultList);
                                            }
                                        }
                                        else
                                        {
                                            // As in separated mode, only a dagesh at index 1 or 2
                                            // leads to a call here. letters[1] matching ia.ic.av()
                                            // keeps the dagesh at index 2.
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ְ' + 'ּ' + word.Remove(1, 1), level, resultList);
                                            else if (letters[2] == 1468)
                                                if (letters[1].ToString() != ia.ic.av())
                                                    AddCandidate(prefix + 'ְ' + 'ּ' + word.Remove(2, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ְ' + 'ּ' + word, level, resultList);
                                        }
                                    }
                                }
                            // The second spelling picks the same vowel for each first character as
                            // the separated version, followed by a dagesh.
                            if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                            {
                                if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                {
                                    AddCandidate(prefix + 'ָ' + 'ּ' + word, level, resultList);
                                }
                                else
                                    if (letters[0].ToString() == ia.ic.aX())
                                        if (letters[1] == 1464 || letters[1] == 1459)
                                        {
                                            AddCandidate(prefix + 'ֶ' + 'ּ' + word, level, resultList);
                                        }
                                        else
                                        {
                                            AddCandidate(prefix + 'ַ' + 'ּ' + word, level, resultList);
                                        }
                                    else
                                        if (letters[0].ToString() == ia.ic.aw())
                                            if (letters[1] == 1464)
                                            {
                                                AddCandidate(prefix + 'ֶ' + 'ּ' + word, level, resultList);
                                            }
                                            else
                                            {
                                                AddCandidate(prefix + 'ַ' + 'ּ' + word, level, resultList);
                                            }
                            }
                            else
                            {
                                // && binds tighter than ||. An existing dagesh means word is used
                                // as it is; otherwise a dagesh is inserted at index 1.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                {
                                    AddCandidate(prefix + 'ַ' + 'ּ' + word, level, resultList);
                                }
                                else
                                {
                                    AddCandidate(prefix + 'ַ' + 'ּ' + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                }

                            }
                        }
                        else
                        {
                            // Joined bB: vowel chain first, then the first-character spelling,
                            // with no dagesh after prefix.
                            if (letters[1] == 1456 || letters[2] == 1456)
                                if (letters[0].ToString() == ia.ic.bA())
                                    AddCandidate(prefix + 'ִ' + word.Remove(1, 1), level, resultList);
                                else
                                    AddCandidate(prefix + 'ִ' + word, level, resultList);
                            else
                                if (letters[2] == 1460)
                                    if (letters[0].ToString() == ia.ic.bA())
                                        AddCandidate(prefix + 'ִ' + word.Remove(1, 1), level, resultList);
                                    else
                                        AddCandidate(prefix + 'ִ' + word.Remove(1, 1).Insert(1, 'ְ'.ToString()), level, resultList);
                                else
                                {
                                    if (letters[1] == 1457 || letters[1] == 1458 || letters[1] == 1459)
                                        if (letters[1] == 1457)
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ֶ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                        else if (letters[1] == 1458)
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ַ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ַ' + word, level, resultList);
                                        else
                                        {
                                            if (letters[2] == 1468)
                                                AddCandidate(prefix + 'ָ' + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(prefix + 'ָ' + word, level, resultList);
                                        }
                                    else
                                    {
                                        if (letters[2] == 1457 || letters[2] == 1458 || letters[2] == 1459)
                                        {
                                            if (letters[2] == 1457)
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ֶ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                            else if (letters[2] == 1458)
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ַ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ַ' + word, level, resultList);
                                            else
                                            {
                                                if (letters[1] == 1468)
                                                    AddCandidate(prefix + 'ָ' + word.Remove(1, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ָ' + word, level, resultList);
                                            }
                                        }
                                        else
                                        {
                                            // Unlike separated bB, this step keeps a dagesh at
                                            // index 2 when letters[1] equals the ia.ic.av()
                                            // string. It adds nothing when neither index holds a
                                            // dagesh, so joined bB yields one or two spellings.
                                            if (letters[1] == 1468)
                                                AddCandidate(prefix + 'ְ' + word.Remove(1, 1), level, resultList);
                                            else if (letters[2] == 1468)
                                                if (letters[1].ToString() != ia.ic.av())
                                                    AddCandidate(prefix + 'ְ' + word.Remove(2, 1), level, resultList);
                                                else
                                                    AddCandidate(prefix + 'ְ' + word, level, resultList);
                                        }
                                    }
                                }
                            // Second bB spelling by first character: qamats, segol or patah as in
                            // the separated version.
                            if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                            {
                                if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                {
                                    AddCandidate(prefix + 'ָ' + word, level, resultList);
                                }
                                else
                                    if (letters[0].ToString() == ia.ic.aX())
                                        if (letters[1] == 1464 || letters[1] == 1459)
                                        {
                                            AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                        }
                                        else
                                        {
                                            AddCandidate(prefix + 'ַ' + word, level, resultList);
                                        }
                                    else
                                        if (letters[0].ToString() == ia.ic.aw())
                                            if (letters[1] == 1464)
                                            {
                                                AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                            }
                                            else
                                            {
                                                AddCandidate(prefix + 'ַ' + word, level, resultList);
                                            }
                            }
                            else
                            {
                                // Here the else adds patah with a dagesh inserted into word, so
                                // this part of joined bB always adds one spelling. The separated
                                // bB version adds none in that case.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                {
                                    AddCandidate(prefix + 'ַ' + word, level, resultList);
                                }
                                else
                                {
                                    // As bB takes no dagesh after its vowel, only the word gets one,
                                    // at index 1.
                                    AddCandidate(prefix + 'ַ' + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                }
                            }
                        }
                    }
                    else
                        if (prefix == ia.ic.aw())
                        {
                            // Joined aw: several AddCandidate calls can run for one word.
                            if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                            {
                                if (letters[0].ToString() == ia.ic.bF())
                                {
                                    // A bF first character gets qamats, then patah after a sheva
                                    // at index 1 or hataf patah otherwise.
                                    AddCandidate(prefix + 'ָ' + word, level, resultList);
                                    if (letters[1] == 1456)
                                        AddCandidate(prefix + 'ַ' + word, level, resultList);
                                    else
                                        AddCandidate(prefix + 'ֲ' + word, level, resultList);
                                }
                                else
                                {
                                    // Only the qamats test sits under this else. The checks that
                                    // follow run for all five listed first characters, bF
                                    // included, so a bF word also gets the patah spelling below, a
                                    // second time when index 1 holds a sheva.
                                    if (letters[1] == 1464)
                                    {
                                        AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                    }
                                }
                                // aX followed by hataf qamats adds segol.
                                if (letters[0].ToString() == ia.ic.aX() && letters[1] == 1459)
                                {
                                    AddCandidate(prefix + 'ֶ' + word, level, resultList);
                                }
                                // Runs for each of the five listed first characters.
                                AddCandidate(prefix + 'ַ' + word, level, resultList);
                                // bD adds qamats unless index 1 already holds a qamats.
                                if (letters[0].ToString() == ia.ic.bD())
                                    if (letters[1] != 1464)
                                    {
                                        AddCandidate(prefix + 'ָ' + word, level, resultList);
                                    }
                                // BX always adds qamats as its last spelling.
                                if (letters[0].ToString() == ia.ic.BX())
                                {
                                    AddCandidate(prefix + 'ָ' + word, level, resultList);
                                }

                            }
                            else
                            {
                                // Any other first character gives two calls as in separated mode:
                                // patah or hataf patah first, then patah again, with a dagesh
                                // inserted at index 1 when word lacks one.
                                if (letters[1] == 1456 || letters[2] == 1456)
                                {
                                    AddCandidate(prefix + 'ַ' + word, level, resultList);
                                }
                                else
                                {
                                    AddCandidate(prefix + 'ֲ' + word, level, resultList);
                                }
                                // Same precedence as before. A dagesh at index 1, with a sheva at
                                // index 2, makes both calls pass the identical patah string.
                                if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                {
                                    AddCandidate(prefix + 'ַ' + word, level, resultList);
                                }
                                else
                                {
                                    AddCandidate(prefix + 'ַ' + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                }
                            }
                        }
                        else
                            if (prefix == ia.ic.aW())
                            {
                                // Joined aW: one spelling with shin dot and segol for the five
                                // listed first characters.
                                if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                {

                                    // ToString on the points gives the same concatenation as
                                    // appending the chars directly, as the calls below do.
                                    AddCandidate(prefix + 'ׁ'.ToString() + 'ֶ'.ToString() + word, level, resultList);
                                }
                                else
                                {
                                    // As in separated mode, a three-character word with another
                                    // first character gets no aW spelling.
                                    if (letters.Count() > 3)
                                    {
                                        // Existing dagesh keeps word as it is; otherwise a dagesh
                                        // is inserted at index 1.
                                        if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                            AddCandidate(prefix + 'ׁ' + 'ֶ' + word, level, resultList);
                                        else
                                            AddCandidate(prefix + 'ׁ' + 'ֶ' + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                    }
                                }
                            }
                            else
                                if (prefix == ia.ic.bb())
                                {
                                    // Joined bb: exactly one spelling, tsere for the five listed
                                    // first characters, hiriq otherwise.
                                    if (letters[0].ToString() == ia.ic.BX() || letters[0].ToString() == ia.ic.aw() || letters[0].ToString() == ia.ic.aX() || letters[0].ToString() == ia.ic.bD() || letters[0].ToString() == ia.ic.bF())
                                    {
                                        AddCandidate(prefix + 'ֵ'.ToString() + word, level, resultList);
                                    }
                                    else
                                    {
                                        // A bA first character with sheva keeps word whole; others
                                        // get a dagesh inserted at index 1 when word has none.
                                        if (letters[0].ToString() == ia.ic.bA() && letters[1] == 1456)
                                            AddCandidate(prefix + 'ִ'.ToString() + word, level, resultList);
                                        else
                                        {
                                            if (letters[1] == 1468 || letters[2] == 1468 && letters[1].ToString() != ia.ic.av())
                                                AddCandidate(prefix + 'ִ' + word, level, resultList);
                                            else
                                                AddCandidate(prefix + 'ִ' + word.Insert(1, 'ּ'.ToString()), level, resultList);
                                        }
                                    }
                                }
                                else
                                    if (prefix == ia.ic.By())
                                    {
                                        // Joined By: hiriq after a sheva at index 1 or 2, sheva
                                        // otherwise, word unchanged.
                                        if (letters[1] == 1456 || letters[2] == 1456)
                                            AddCandidate(prefix + 'ִ'.ToString() + word, level, resultList);
                                        else
                                            AddCandidate(prefix + 'ְ'.ToString() + word, level, resultList);
                                    }
                                    else
                                    {
                                        // Any other prefix again uses vocalizedPrefix as given and
                                        // only strips a dagesh at index 1, or at index 2 unless
                                        // index 1 holds U+05D5.
                                        if (letters[1] == 1468)
                                            AddCandidate(vocalizedPrefix + word.Remove(1, 1), level, resultList);
                                        else
                                            if (letters[2] == 1468 && letters[1] != 1493)
                                                AddCandidate(vocalizedPrefix + word.Remove(2, 1), level, resultList);
                                            else
                                                AddCandidate(vocalizedPrefix + word, level, resultList);
                                    }
            }
        }

    }
}
