/*
 * Splits delimited text into records of string fields, reading one character at a time with a
 * small state machine that tracks whether the current field sits inside qualifier characters. The
 * TextReader overload is a lazy iterator. The string overload runs that iterator to the end into a
 * list. ParseHeadAndTail splits the lazy sequence into its first record and an iterator over the
 * rest, and both share one enumerator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DrameTo
{
    public static class CsvParser
    {
        /// <summary>
        /// The head is read eagerly, but the tail keeps pulling from the same enumerator, so it can
        /// be walked only once and only while the underlying reader is still open.
        /// </summary>
        private static Tuple<T, IEnumerable<T>> HeadAndTail<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var enumerator = source.GetEnumerator();
            enumerator.MoveNext();
            return Tuple.Create(
                enumerator.Current,
                EnumerateTail(enumerator));
        }

        private static IEnumerable<T> EnumerateTail<T>(IEnumerator<T> en)
        {
            while (en.MoveNext())
            {
                yield return en.Current;
            }
        }

        //從一字串解析csv的方法
        public static IEnumerable<IList<string>> Parse(string content, char delimiter, char qualifier) //delimit通常不會改變=,  qualifier通常也不會改變="
        {
            using (TextReader reader = new StringReader(content))
            {
                // The iterator is copied into a list here, inside the using block, so every record
                // is read before the StringReader is disposed.
                return new List<IList<string>>(Parse(reader, delimiter, qualifier));
            }
        }

        public static Tuple<IList<string>, IEnumerable<IList<string>>> ParseHeadAndTail(TextReader reader, char delimiter, char qualifier)
        {
            return Parse(reader, delimiter, qualifier).HeadAndTail();
        }

        public static IEnumerable<IList<string>> Parse(TextReader reader, char delimiter, char qualifier)
        {
            // Records end at \n or \r\n outside qualifiers; a lone \r not followed by \n is an
            // ordinary character. Example: the line a,"b,c"\r\n yields the record [a, b,c].
            bool field_in_qualifier = false;
            var row = new List<string>();
            var field = new StringBuilder();
            char letter;
            // An empty input has no record at all.
            if (reader.Peek() == -1)
            {
                yield break;
            }
            do
            {
                letter = (char)reader.Read();

                if (letter == '\n' || (letter == '\r' && (char)reader.Peek() == '\n'))
                {
                    if (letter == '\r')
                    {
                        //If in the format: a,b\r\n then
                        //we don't need to rescan \r
                        reader.Read();
                    }

                    if (field_in_qualifier)
                    {
                        //Appending new line inside a qualifier into data (special case)
                        if (letter == '\r')
                            field.Append('\r');
                        field.Append('\n');
                    }
                    else
                    {
                        // Blank lines add nothing and are skipped. A line holding only a delimiter
                        // yields two empty fields, since the delimiter already put one into row.
                        if (row.Count > 0 || field.Length > 0)
                        {
                            row.Add(field.ToString());
                            field.Clear();
                        }

                        if (row.Count > 0)
                        {
                            yield return row;
                        }

                        // A fresh list is needed because the previous one was handed to the
                        // caller; clearing it instead would change a record already yielded.
                        row = new List<string>(row.Count);
                    }
                }
                else
                {
                    // Outside qualifiers, whitespace before a field's first character is dropped,
                    // while whitespace after it is kept. A qualifier opens quoting only in this
                    // first position.
                    if (field.Length == 0 && !field_in_qualifier)
                    {
                        //First character of a field
                        if (letter == qualifier)
                        {
                            field_in_qualifier = true;
                        }
                        else if (letter == delimiter)
                        {
                            row.Add(field.ToString());
                            field.Clear();
                        }
                        else if (!Char.IsWhiteSpace(letter))
                        {
                            //Only add non-whitespace characters
                            field.Append(letter);
                        }
                    }
                    else if (letter == delimiter)
                    {
                        if (field_in_qualifier)
                        {
                            field.Append(delimiter);
                        }
                        else
                        {
                            row.Add(field.ToString());
                            field.Clear();
                        }
                    }
                    else if (letter == qualifier)
                    {
                        // Inside a qualified field a doubled qualifier yields one literal
                        // qualifier. A single one ends the quoting, and later characters are
                        // appended as they are, so "ab"c gives abc.
                        if (field_in_qualifier)
                        {
                            //Don't add twice with "" [Qualifier]
                            if ((char)reader.Peek() == qualifier)
                            {
                                //Ignore letter
                                reader.Read();
                                field.Append(qualifier);
                            }
                            else
                            {
                                field_in_qualifier = false;
                            }
                        }
                        else
                        {
                            //Treat qualifier as a normal character
                            field.Append(letter);
                        }
                    }
                    else
                    {
                        //Append normal char
                        field.Append(letter);
                    }
                }
            }
            while (reader.Peek() != -1);

            // Input without a trailing line break still flushes its final field and record here.
            if (row.Count > 0 || field.Length > 0)
            {
                row.Add(field.ToString());
            }
            if (row.Count > 0)
            {
                yield return row;
            }
        }
    }
}
