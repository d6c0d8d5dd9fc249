/*
 * Reads and writes particle animation builders as a line-based text format. TokeniseLine splits
 * one line into identifier, number, quoted-string and brace tokens and stops at a // comment.
 * LoadBuilder runs those tokens through a five-state machine that creates a Builder for each
 * ParticleAnimation block and one event node for each timeline line. It also wires each event to
 * the one before it in the same timeline. SaveBuilder writes one builder back in the same layout,
 * using the nested WriteFileVisitor to emit one line per event in an argument form the loader
 * accepts; angles are degrees in the file and radians in memory.
 */
namespace Dratavex.Particles
{
    using Dratavex.Conversion;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains methods for loading and saving classes from and to plain text.
    /// </summary>
    public static class IO
    {
        /// <summary>
        /// The alphabet.
        /// </summary>
        public static string Alphabetic = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// The alphabet, including numbers.
        /// </summary>
        public static string Alphanumeric = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// The alphabet, including an underscore.
        /// </summary>
        public static string AlphabeticWithUnderscore = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_";

        /// <summary>
        /// The alphabet, including numbers and an underscore.
        /// </summary>
        public static string AlphanumericWithUnderscore = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";

        /// <summary>
        /// Numbers and other characters allowed at the start of a number.
        /// </summary>
        public static string NumericStart = "+-0123456789.";

        /// <summary>
        /// Numbers and related characters.
        /// </summary>
        public static string Numeric = "0123456789.";

        /// <summary>
        /// Tokenises a line.
        /// </summary>
        /// <param name="line">Line to tokenise.</param>
        /// <returns>Tokenised line.</returns>
        private static string[] TokeniseLine(string line)
        {
            // Tokens are collected in order and returned as an array; a blank or whitespace-only
            // line yields an empty array, which LoadBuilder skips in every state.
            List<string> tokenisedLine = new List<string>();
            // iterator is the read position and lineEnd the exclusive end; the loops can compare
            // with != instead of < because iterator only ever moves forward one character at a
            // time, and each step comes after a check that it is still inside the line.
            int iterator = 0;
            int lineEnd = line.Length;

            // Leading whitespace is skipped first, so when the main loop records start it always
            // points at a non-whitespace character.
            while ((iterator != lineEnd) && char.IsWhiteSpace(line[iterator]))
            {
                ++iterator;
            }

            while (iterator != lineEnd)
            {
                // start marks the first character of the token, and that character is consumed at
                // once, so each branch below only scans the characters after it and leaves
                // iterator one past the end of the token.
                int start = iterator;
                char character = line[iterator++];

                // A slash is legal only as the start of a // comment, which discards the rest of
                // the line and returns the tokens found so far; for example, Wait 1 // pause
                // yields the two tokens Wait and 1.
                if (character == '/')
                {
                    if ((iterator != lineEnd) && (line[iterator] == '/'))
                    {
                        return tokenisedLine.ToArray();
                    }
                    else
                    {
                        // A lone slash, as in 1/2, throws instead of being skipped or read as an
                        // operator.
                        throw new IOException("Invalid comment");
                    }
                }
                else if (AlphabeticWithUnderscore.IndexOf(character) >= 0)
                {
                    // Identifiers start with a letter or underscore and continue over letters,
                    // digits and underscores, so Colour_2x is one token, while 2x starts as a
                    // number and splits into 2 and x.
                    while ((iterator != lineEnd) && (AlphanumericWithUnderscore.IndexOf(line[iterator]) >= 0))
                    {
                        ++iterator;
                    }
                }
                else if (NumericStart.IndexOf(character) >= 0)
                {
                    // point records whether a decimal point has been seen, including when the
                    // token starts with one; a sign is allowed only as the first character because
                    // Numeric has no + or -, so 1-2 splits into the tokens 1 and -2.
                    bool point = character == '.';

                    // Only digits and points are consumed after the first character; scanning
                    // stops at any other character without an error, so 12abc becomes the tokens
                    // 12 and abc, and 1e5 becomes 1 and e5.
                    while ((iterator != lineEnd) && (Numeric.IndexOf(line[iterator]) >= 0))
                    {
                        if (line[iterator] == '.')
                        {
                            // A second point in the same token, as in 1.2.3, throws here; whether
                            // the token as a whole is a valid number, such as a lone - or +., is
                            // only checked later when LoadBuilder converts it.
                            if (point)
                            {
                                throw new IOException("Invalid number");
                            }
                            else
                            {
                                point = true;
                            }
                        }

                        ++iterator;
                    }
                }
                else if (character == '"')
                {
                    // A string runs to the next double quote, with no escape sequence, so a quoted
                    // value can never contain a double quote character.
                    while (true)
                    {
                        if (iterator == lineEnd)
                        {
                            // Reaching the end of the line before the closing quote throws, so a
                            // string can never span two lines.
                            throw new IOException("Invalid string");
                        }
                        else if (line[iterator] == '"')
                        {
                            break;
                        }

                        ++iterator;
                    }

                    // Steps past the closing quote so the token keeps both quotes; LoadBuilder
                    // strips them with Substring(1, Length - 2), turning the seven-character token
                    // made of Smoke in quotes into the five-character Smoke.
                    ++iterator;
                }
                else if ((character != '{') && (character != '}'))
                {
                    // Braces are kept as one-character tokens; every other character, such as a
                    // comma, semicolon, parenthesis or equals sign, throws.
                    throw new IOException("Unsupported parsed data");
                }

                // Every branch that reaches this point has consumed at least one character, so the
                // substring is never empty and LoadBuilder can safely index the first character of
                // any token.
                tokenisedLine.Add(line.Substring(start, iterator - start));

                // Whitespace after each token is skipped so trailing whitespace reaches the end of
                // the line; tokens need no separator, so {} gives two tokens and a quoted name
                // followed directly by a word gives two tokens.
                while ((iterator != lineEnd) && char.IsWhiteSpace(line[iterator]))
                {
                    ++iterator;
                }
            }

            // Reached when the line ends without a comment; the same array type is returned as on
            // the comment path.
            return tokenisedLine.ToArray();
        }

        /// <summary>
        /// Defines a state in the version 1 particle animation file load state machine.
        /// </summary>
        private enum LoadState
        {
            /// <summary>
            /// The state when at file scope.
            /// </summary>
            FileScope,

            /// <summary>
            /// The state when expecting an opening brace at the start of a particle animation.
            /// </summary>
            OpeningParticleAnimation,

            /// <summary>
            /// The state when in a particle animation.
            /// </summary>
            InParticleAnimation,

            /// <summary>
            /// The state when expecting an opening brace at the start of a timeline.
            /// </summary>
            OpeningTimeline,

            /// <summary>
            /// The state when in a timeline.
            /// </summary>
            InTimeline
        }

        /// <summary>
        /// Loads a list of particle animation builders from a v1 particle animation file.
        /// </summary>
        /// <param name="filename">File to load from.</param>
        /// <returns>Builder created from file.</returns>
        public static Builder[] LoadBuilder(string filename)
        {
            // The loader is a line-driven state machine, and every non-empty line must fit the
            // current state or an IOException is thrown. Arguments that are not numbers surface as
            // FormatException from Convert.ToSingle. Numbers are read with the invariant culture,
            // so the decimal separator is always '.'.
            LoadState loadState = LoadState.FileScope;
            // Holds one Builder per ParticleAnimation block in file order; an empty or
            // comment-only file returns an empty array.
            List<Builder> builders = new List<Builder>();
            // builder is the animation being filled; it is non-null only between a
            // ParticleAnimation header and its closing brace, and event lines can only be read
            // inside that span.
            Builder builder = null;
            // previousEvent is the last event added in the current timeline and becomes the source
            // end of the next wire; it is cleared at each Timeline header and timeline closing
            // brace, so wires never join events of different timelines.
            Event previousEvent = null;
            // timeline counts the timelines closed so far in the file and, together with index, is
            // passed to Event.DefaultCentrePosition for every new event; only a timeline's closing
            // brace increments it.
            int timeline = 0;
            // index is the zero-based position of the next event within the current timeline; it
            // is reset at each Timeline header and at each timeline closing brace.
            int index = 0;

            // The using block closes the reader both on success and when parsing throws part way
            // through the file.
            using (StreamReader reader = File.OpenText(filename))
            {
                while (!reader.EndOfStream)
                {
                    // Each line is tokenised on its own, so every construct, including a header
                    // and its opening brace, must follow the one-item-per-line layout checked
                    // below.
                    string[] tokens = TokeniseLine(reader.ReadLine());

                    // Blank lines and comment-only lines produce no tokens and are ignored
                    // whatever the current state is.
                    if (tokens.Length == 0)
                    {
                        continue;
                    }

                    // Only the InTimeline branch sets currentEvent; it stays null for header and
                    // brace lines, which keeps those lines out of the node and wire step after the
                    // switch.
                    Event currentEvent = null;

                    switch (loadState)
                    {
                    // At file scope the only accepted line is ParticleAnimation followed by
                    // exactly one quoted name; a token starting with a double quote always ends
                    // with one too, so the name can be stripped without a further check.
                    case LoadState.FileScope:
                        if ((tokens.Length != 2) || (tokens[0] != "ParticleAnimation") || (tokens[1][0] != '"'))
                        {
                            throw new IOException("Expected { while parsing ParticleAnimation");
                        }
                        else
                        {
                            // The builder is added to the list as soon as its header is read; if a
                            // later line throws, the exception leaves the method and no builders
                            // are returned.
                            builder = new Builder(tokens[1].Substring(1, tokens[1].Length - 2));
                            builders.Add(builder);
                            loadState = LoadState.OpeningParticleAnimation;
                        }
                        break;

                    case LoadState.OpeningParticleAnimation:
                        // The opening brace must be alone on the line after the header, so a
                        // header with the name and { on one line fails the FileScope check first.
                        if ((tokens.Length == 1) && (tokens[0] == "{"))
                        {
                            loadState = LoadState.InParticleAnimation;
                        }
                        else
                        {
                            throw new IOException("Expected { while parsing ParticleAnimation");
                        }
                        break;

                    case LoadState.InParticleAnimation:
                    {
                        // tokens[0] always exists here because empty token arrays were skipped
                        // above.
                        string initial = tokens[0];

                        // The Timeline name must be a quoted string, but its text is not stored;
                        // each timeline is identified only by the running timeline counter.
                        if (initial == "Timeline")
                        {
                            if ((tokens.Length != 2) || (tokens[1][0] != '"'))
                            {
                                throw new IOException("Unexpected tokens during ParticleAnimation definition");
                            }
                            else
                            {
                                // Clearing previousEvent and index means the first event of the
                                // new timeline gets index 0 and is not wired to any earlier event.
                                previousEvent = null;
                                index = 0;
                                loadState = LoadState.OpeningTimeline;
                            }
                        }
                        else if (initial == "}")
                        {
                            // The animation's closing brace drops the builder reference and
                            // returns to file scope, so another ParticleAnimation header may
                            // follow and a file may hold any number of animations in sequence.
                            if (tokens.Length != 1)
                            {
                                throw new IOException("Unexpected tokens during ParticleAnimation definition");
                            }
                            else
                            {
                                builder = null;
                                loadState = LoadState.FileScope;
                            }
                        }
                        else
                        {
                            throw new IOException("Unexpected tokens during ParticleAnimation definition");
                        }
                        break;
                    }

                    case LoadState.OpeningTimeline:
                        // As with the animation, the timeline's opening brace must be the only
                        // token on its line.
                        if ((tokens.Length != 1) || (tokens[0] != "{"))
                        {
                            throw new IOException("Expected { while parsing Timeline");
                        }
                        else
                        {
                            loadState = LoadState.InTimeline;
                        }
                        break;

                    case LoadState.InTimeline:
                    {
                        // Each keyword below builds its event at the position returned by
                        // Event.DefaultCentrePosition for the current timeline and index, then
                        // picks which values to set from the number of arguments after the
                        // keyword; any count that is not listed throws an IOException naming the
                        // keyword.
                        string initial = tokens[0];

                        if (initial == "Wait")
                        {
                            Event_Wait animationEvent = new Event_Wait(Event.DefaultCentrePosition(timeline, index));

                            // Wait takes only a duration: one argument passes a single value to
                            // Set and two pass a pair, as in Wait 0.5 1, which is the form the
                            // saver writes.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Wait arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Scale")
                        {
                            Event_Scale animationEvent = new Event_Scale(Event.DefaultCentrePosition(timeline, index));

                            // Scale reads the scale value and then an optional duration: 1
                            // argument is a single scale, 2 a scale pair, 3 a scale pair plus a
                            // single duration and 4 a scale pair plus a duration pair. The scale
                            // is single only when no duration follows.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Scale.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Scale.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            // With three arguments, for example Scale 1 2 0.5, the first two are
                            // the scale pair and the third is a single duration.
                            case 3:
                                animationEvent.Scale.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Scale.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Scale arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Rotation")
                        {
                            Event_Rotation animationEvent = new Event_Rotation(Event.DefaultCentrePosition(timeline, index));

                            // Same counting as Scale, but the angle values in the file are degrees
                            // and are converted to radians before storing, so Rotation 90 180
                            // stores an angle pair of about 1.5708 and 3.1416; durations are
                            // stored as read.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                break;

                            case 2:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                break;

                            case 3:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Rotation arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Rotate")
                        {
                            Event_Rotate animationEvent = new Event_Rotate(Event.DefaultCentrePosition(timeline, index));

                            // Argument handling is identical to Rotation but produces an
                            // Event_Rotate; angles are converted from degrees to radians and
                            // durations are kept unconverted.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                break;

                            case 2:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                break;

                            case 3:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Angle.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Rotate arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Colour")
                        {
                            Event_Colour animationEvent = new Event_Colour(Event.DefaultCentrePosition(timeline, index));

                            // Colour takes red, green, blue and alpha either as four single values
                            // or as four low/high pairs, each form optionally followed by a
                            // duration; the accepted counts are 4, 5, 8, 9 and 10, so 6 or 7
                            // arguments throw.
                            switch (tokens.Length - 1)
                            {
                            case 4:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            case 5:
                                // Five arguments are the four single channel values followed by a
                                // single duration.
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture));
                                break;

                            case 8:
                                // With eight arguments the values are read in pairs per channel,
                                // so Colour 0 1 0 1 0 1 1 1 gives red, green and blue the pair 0
                                // and 1, and gives alpha the pair 1 and 1.
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[7], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[8], CultureInfo.InvariantCulture));
                                break;

                            case 9:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[7], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[8], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[9], CultureInfo.InvariantCulture));
                                break;

                            case 10:
                                // Ten arguments is the form the saver writes: four channel pairs
                                // in red, green, blue, alpha order, then a duration pair.
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[7], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[8], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[9], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[10], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Colour arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "ColourRGB")
                        {
                            Event_ColourRGB animationEvent = new Event_ColourRGB(Event.DefaultCentrePosition(timeline, index));

                            // ColourRGB is Colour without alpha: three singles (3), three singles
                            // and a duration (4), three pairs (6), three pairs and a single
                            // duration (7) or three pairs and a duration pair (8); a count of 5 is
                            // rejected.
                            switch (tokens.Length - 1)
                            {
                            case 3:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            case 6:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                break;

                            case 7:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[7], CultureInfo.InvariantCulture));
                                break;

                            case 8:
                                animationEvent.Red.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Green.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Blue.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[7], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[8], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal ColourRGB arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Alpha")
                        {
                            Event_Alpha animationEvent = new Event_Alpha(Event.DefaultCentrePosition(timeline, index));

                            // Same counting as Scale: the alpha value alone or as a pair, then an
                            // optional single or paired duration; values are stored as read.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            case 3:
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Alpha.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Alpha arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Transparency")
                        {
                            Event_Transparency animationEvent = new Event_Transparency(Event.DefaultCentrePosition(timeline, index));

                            // Handled exactly like Alpha, with the same accepted counts, but the
                            // values go to the Transparency field.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Transparency.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Transparency.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            case 3:
                                animationEvent.Transparency.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Transparency.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Transparency arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Gravity")
                        {
                            Event_Gravity animationEvent = new Event_Gravity(Event.DefaultCentrePosition(timeline, index));

                            // Gravity has no duration, so only one value or a low/high pair is
                            // accepted and Gravity 1 2 3 throws.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Gravity.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Gravity.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Gravity arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Damping")
                        {
                            Event_Damping animationEvent = new Event_Damping(Event.DefaultCentrePosition(timeline, index));

                            // Like Gravity, Damping accepts one value or a pair and no duration.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Damping.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Damping.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Damping arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "AngularSpeed")
                        {
                            Event_AngularSpeed animationEvent = new Event_AngularSpeed(Event.DefaultCentrePosition(timeline, index));

                            // Same counting as Rotation; the angular speed values are treated as
                            // degrees and converted to radians, while durations are not converted.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.AngularSpeed.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                break;

                            case 2:
                                animationEvent.AngularSpeed.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                break;

                            case 3:
                                animationEvent.AngularSpeed.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.AngularSpeed.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal AngularSpeed arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Translation")
                        {
                            TalraTec.CanvasPoint defaultCentre = Event.DefaultCentrePosition(timeline, index);
                            Event_Translation animationEvent = new Event_Translation(defaultCentre);

                            // Translation takes X, Y and Z either as three single values or as
                            // three low/high pairs in the order X low, X high, Y low, Y high, Z
                            // low, Z high; it has no duration, so 4 or 5 arguments throw.
                            switch (tokens.Length - 1)
                            {
                            case 3:
                                animationEvent.X.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                animationEvent.Y.Set(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Z.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 6:
                                animationEvent.X.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Y.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                animationEvent.Z.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Translation arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "ResetTranslation")
                        {
                            // ResetTranslation takes no arguments, and any token after the keyword
                            // throws.
                            if (tokens.Length != 1)
                            {
                                throw new IOException("Illegal ResetTranslation arguments");
                            }

                            currentEvent = new Event_ResetTranslation(Event.DefaultCentrePosition(timeline, index));
                        }
                        else if (initial == "Speed")
                        {
                            Event_Speed animationEvent = new Event_Speed(Event.DefaultCentrePosition(timeline, index));

                            // Same counting as Scale for the speed and its optional duration;
                            // speed is stored as read with no unit conversion.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            case 3:
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Speed arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "SpeedMultiplier")
                        {
                            Event_SpeedMultiplier animationEvent = new Event_SpeedMultiplier(Event.DefaultCentrePosition(timeline, index));

                            // One value or a pair with no duration, as for Gravity.
                            switch (tokens.Length - 1)
                            {
                            case 1:
                                animationEvent.SpeedMultiplier.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture));
                                break;

                            case 2:
                                animationEvent.SpeedMultiplier.Set(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal SpeedMultiplier arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Velocity")
                        {
                            TalraTec.CanvasPoint defaultCentre = Event.DefaultCentrePosition(timeline, index);
                            Event_Velocity animationEvent = new Event_Velocity(defaultCentre);

                            // Velocity reads pitch and yaw in degrees, converting them to radians,
                            // and reads the speed unconverted; it takes no duration argument.
                            switch (tokens.Length - 1)
                            {
                            case 3:
                                // Three arguments give single values in pitch, yaw, speed order,
                                // so Velocity 45 90 10 stores about 0.7854 and 1.5708 radians and
                                // a speed of 10.
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 6:
                            case 8:
                                // The paired form reads the pitch pair, yaw pair and speed pair
                                // from arguments one to six in that order, which matches the six
                                // values the saver writes.
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture)));
                                animationEvent.Speed.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal Velocity arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "VelocityRotate")
                        {
                            TalraTec.CanvasPoint defaultCentre = Event.DefaultCentrePosition(timeline, index);
                            Event_VelocityRotate animationEvent = new Event_VelocityRotate(defaultCentre);

                            // VelocityRotate always needs both pitch and yaw: as singles (2) or
                            // pairs (4), each optionally followed by a single duration (3 or 5),
                            // or with pairs only by a duration pair (6).
                            switch (tokens.Length - 1)
                            {
                            case 2:
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                break;

                            case 3:
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture));
                                break;

                            case 4:
                                // Four arguments are read as two angle pairs, not as single angles
                                // plus a duration pair, so VelocityRotate 0 10 0 20 gives pitch
                                // the pair 0 and 10 degrees and yaw the pair 0 and 20 degrees,
                                // both converted to radians.
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture)));
                                break;

                            case 5:
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture));
                                break;

                            case 6:
                                animationEvent.Pitch.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[1], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[2], CultureInfo.InvariantCulture)));
                                animationEvent.Yaw.Set(Angle.DegreesToRadians(Convert.ToSingle(tokens[3], CultureInfo.InvariantCulture)), Angle.DegreesToRadians(Convert.ToSingle(tokens[4], CultureInfo.InvariantCulture)));
                                animationEvent.Duration.Set(Convert.ToSingle(tokens[5], CultureInfo.InvariantCulture), Convert.ToSingle(tokens[6], CultureInfo.InvariantCulture));
                                break;

                            default:
                                throw new IOException("Illegal VelocityRotate arguments");
                            }

                            currentEvent = animationEvent;
                        }
                        else if (initial == "Billboard")
                        {
                            // Billboard needs exactly one quoted argument at least three
                            // characters long counting the quotes, which means the name between
                            // the quotes cannot be empty.
                            if ((tokens.Length != 2) || (tokens[1].Length < 3) || (tokens[1][0] != '"') || (tokens[1][tokens[1].Length - 1] != '"'))
                            {
                                throw new IOException("Illegal Billboard arguments");
                            }
                            else
                            {
                                Event_Billboard animationEvent = new Event_Billboard(Event.DefaultCentrePosition(timeline, index));
                                // The quotes are stripped, so a billboard name may contain spaces
                                // but never a double quote.
                                animationEvent.BillboardName = tokens[1].Substring(1, tokens[1].Length - 2);
                                currentEvent = animationEvent;
                            }
                        }
                        else if (initial == "End")
                        {
                            // End takes no arguments and becomes a node like any other event, so
                            // it is wired after the event before it and may be followed by further
                            // events in the same timeline.
                            if (tokens.Length != 1)
                            {
                                throw new IOException("Illegal End arguments");
                            }

                            currentEvent = new Event_End(Event.DefaultCentrePosition(timeline, index));
                        }
                        else if (initial == "}")
                        {
                            // A timeline's closing brace advances the timeline counter and clears
                            // the chain state, then returns to the animation body, where either
                            // another Timeline header or the animation's closing brace may follow.
                            if (tokens.Length != 1)
                            {
                                throw new IOException("Unexpected tokens during Timeline definition");
                            }
                            else
                            {
                                ++timeline;
                                index = 0;
                                previousEvent = null;
                                loadState = LoadState.InParticleAnimation;
                            }
                        }
                        else
                        {
                            // Any other first token, including a nested ParticleAnimation or
                            // Timeline header or a stray opening brace, is rejected.
                            throw new IOException("Unexpected tokens during Timeline definition");
                        }
                        break;
                    }
                    }

                    // Each event line adds exactly one node to the current builder; header, brace,
                    // blank and comment lines skip this step.
                    if (currentEvent != null)
                    {
                        builder.AddNode(currentEvent);

                        // Consecutive events in a timeline are chained by a new wire from the
                        // previous event's creation marker on its right border to the current
                        // event's creation marker on its left border, so a timeline of n events
                        // gets n - 1 wires.
                        if (previousEvent != null)
                        {
                            builder.AddWire(
                                new TalraTec.Wire(),
                                previousEvent.GetAnyCreationMarker(TalraTec.NodeBorder.Right),
                                currentEvent.GetAnyCreationMarker(TalraTec.NodeBorder.Left));
                        }

                        // index advances only for events, so blank, comment and brace lines leave
                        // no gaps in the positions passed to DefaultCentrePosition.
                        ++index;
                        previousEvent = currentEvent;
                        currentEvent = null;
                    }
                }

                // A file that ends inside any block, or after a header whose opening brace never
                // came, throws instead of returning the builders read so far.
                if (loadState != LoadState.FileScope)
                {
                    throw new IOException("Unexpected end of stream");
                }
            }

            // Builders come back in the order their headers appear in the file.
            return builders.ToArray();
        }

        /// <summary>
        /// Saves a particle animation builder to a version 1 particle animation file.
        /// </summary>
        /// <param name="builder">Builder to save.</param>
        /// <param name="filename">File to save to.</param>
        public static void SaveBuilder(Builder builder, string filename)
        {
            // The writer is disposed when the block ends, including when a visitor call throws
            // part way through.
            using (IndentedTextStreamWriter writer = new IndentedTextStreamWriter(filename))
            {
                // One visitor serves every event; its only state is the writer, so each Visit call
                // appends one line at whatever indent the writer has when it is called.
                WriteFileVisitor visitor = new WriteFileVisitor(writer);
                // The name is placed between double quotes with no escaping; the loader reads it
                // back only when it contains no double quote.
                writer.WriteLine("ParticleAnimation \"{0}\"", builder.Name);
                writer.WriteLine("{");
                // AddIndent and RemoveIndent are paired around each brace block, so the body of
                // the animation and of each timeline sits one level deeper than its braces;
                // indentation is layout only, since the loader skips whitespace.
                writer.AddIndent();

                // index numbers the timelines from 0 and becomes the timeline name, giving
                // Timeline "0", then Timeline "1"; the loader checks only that a quoted name is
                // present.
                int index = 0;

                foreach (Timeline timeline in builder.Timelines)
                {
                    // A blank line separates consecutive timelines, with none before the first;
                    // the loader skips blank lines, so this only affects layout.
                    if (index != 0)
                    {
                        writer.WriteLine();
                    }

                    writer.WriteLine("Timeline \"{0}\"", index);
                    writer.WriteLine("{");
                    writer.AddIndent();

                    // Events are written in the order the timeline lists them; the loader wires
                    // each event line to the one before it, so this order becomes the wiring order
                    // on reload. Each event's Accept is handed the visitor, and the Visit
                    // overloads below each write one line.
                    foreach (Event animationEvent in timeline.Events)
                    {
                        animationEvent.Accept(visitor);
                    }

                    // The indent is removed before the closing brace so the brace lines up with
                    // its Timeline header.
                    writer.RemoveIndent();
                    writer.WriteLine("}");
                    ++index;
                }

                // Closes the animation block; the file holds exactly one ParticleAnimation, which
                // LoadBuilder returns as a one-element array.
                writer.RemoveIndent();
                writer.WriteLine("}");
            }
        }

        /// <summary>
        /// Class for visiting animation events for save purposes.
        /// </summary>
        private class WriteFileVisitor : IEventVisitor
        {
            /// <summary>
            /// Writer to save file with.
            /// </summary>
            private IndentedTextStreamWriter writer_;

            /// <summary>
            /// Initialises a new instance of the
            /// <see cref="Dratavex.Particles.IO+WriteFileVisitor"/> class.
            /// </summary>
            /// <param name="writer">Textwriter to save files with.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public WriteFileVisitor(IndentedTextStreamWriter writer)
            {
                // The visitor keeps the writer but does not dispose it; SaveBuilder creates the
                // writer and disposes it.
                this.writer_ = writer;
            }

            /// <summary>
            /// Visits an Event_Alpha.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Alpha animationEvent)
            {
                // Writes the four-argument form, alpha pair then duration pair, which LoadBuilder
                // reads back through its four-argument Alpha case.
                this.writer_.WriteLine(
                    "Alpha {0} {1} {2} {3}",
                    animationEvent.Alpha.Low,
                    animationEvent.Alpha.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_AngularSpeed.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_AngularSpeed animationEvent)
            {
                // Converts both angular speed values back to degrees to match the loader, which
                // converts from degrees to radians; durations are written as stored.
                this.writer_.WriteLine(
                    "AngularSpeed {0} {1} {2} {3}",
                    Angle.RadiansToDegrees(animationEvent.AngularSpeed.Low),
                    Angle.RadiansToDegrees(animationEvent.AngularSpeed.High),
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Billboard.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Billboard animationEvent)
            {
                // Reloads only for a non-empty name without double quotes, since the loader
                // requires at least one character between the quotes and ends a string at the
                // first quote.
                this.writer_.WriteLine("Billboard \"{0}\"", animationEvent.BillboardName);
            }

            /// <summary>
            /// Visits an Event_Colour.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Colour animationEvent)
            {
                // Writes the ten-argument form, each channel as a low/high pair and then the
                // duration pair, in the order the loader's ten-argument case reads them.
                this.writer_.WriteLine(
                    "Colour {0} {1} {2} {3} {4} {5} {6} {7} {8} {9}",
                    animationEvent.Red.Low,
                    animationEvent.Red.High,
                    animationEvent.Green.Low,
                    animationEvent.Green.High,
                    animationEvent.Blue.Low,
                    animationEvent.Blue.High,
                    animationEvent.Alpha.Low,
                    animationEvent.Alpha.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_ColourRGB.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_ColourRGB animationEvent)
            {
                // Writes the eight-argument form: red, green and blue pairs followed by the
                // duration pair.
                this.writer_.WriteLine(
                    "ColourRGB {0} {1} {2} {3} {4} {5} {6} {7}",
                    animationEvent.Red.Low,
                    animationEvent.Red.High,
                    animationEvent.Green.Low,
                    animationEvent.Green.High,
                    animationEvent.Blue.Low,
                    animationEvent.Blue.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Damping.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Damping animationEvent)
            {
                // Damping has no duration, so only its pair is written, matching the loader's
                // two-argument case.
                this.writer_.WriteLine("Damping {0} {1}", animationEvent.Damping.Low, animationEvent.Damping.High);
            }

            /// <summary>
            /// Visits an Event_End.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_End animationEvent)
            {
                // End carries no values, matching the loader's check that no argument follows the
                // keyword.
                this.writer_.WriteLine("End");
            }

            /// <summary>
            /// Visits an Event_Gravity.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Gravity animationEvent)
            {
                // Only the gravity pair is written, since the loader accepts no duration for
                // Gravity.
                this.writer_.WriteLine(
                    "Gravity {0} {1}",
                    animationEvent.Gravity.Low,
                    animationEvent.Gravity.High);
            }

            /// <summary>
            /// Visits an Event_ResetTranslation.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_ResetTranslation animationEvent)
            {
                // Written as the bare keyword because the loader rejects any argument for
                // ResetTranslation.
                this.writer_.WriteLine("ResetTranslation");
            }

            /// <summary>
            /// Visits an Event_Rotate.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Rotate animationEvent)
            {
                // Angles go back to degrees; the four values match the loader's four-argument
                // Rotate case.
                this.writer_.WriteLine(
                    "Rotate {0} {1} {2} {3}",
                    Angle.RadiansToDegrees(animationEvent.Angle.Low),
                    Angle.RadiansToDegrees(animationEvent.Angle.High),
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Rotation.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Rotation animationEvent)
            {
                // Same layout as Rotate under the Rotation keyword; only the keyword tells the
                // loader which event type to create.
                this.writer_.WriteLine(
                    "Rotation {0} {1} {2} {3}",
                    Angle.RadiansToDegrees(animationEvent.Angle.Low),
                    Angle.RadiansToDegrees(animationEvent.Angle.High),
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Scale.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Scale animationEvent)
            {
                // Writes the scale pair then the duration pair, the four-argument form.
                this.writer_.WriteLine(
                    "Scale {0} {1} {2} {3}",
                    animationEvent.Scale.Low,
                    animationEvent.Scale.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Speed.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Speed animationEvent)
            {
                // Speed is written as stored, since the loader applies no unit change to it,
                // followed by the duration pair.
                this.writer_.WriteLine(
                    "Speed {0} {1} {2} {3}",
                    animationEvent.Speed.Low,
                    animationEvent.Speed.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_SpeedMultiplier.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_SpeedMultiplier animationEvent)
            {
                // Only the multiplier pair is written; the loader accepts no duration for
                // SpeedMultiplier.
                this.writer_.WriteLine(
                    "SpeedMultiplier {0} {1}",
                    animationEvent.SpeedMultiplier.Low,
                    animationEvent.SpeedMultiplier.High);
            }

            /// <summary>
            /// Visits an Event_Translation.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Translation animationEvent)
            {
                // Writes six values in X, Y, Z pair order with no duration, matching the loader's
                // six-argument case.
                this.writer_.WriteLine(
                    "Translation {0} {1} {2} {3} {4} {5}",
                    animationEvent.X.Low,
                    animationEvent.X.High,
                    animationEvent.Y.Low,
                    animationEvent.Y.High,
                    animationEvent.Z.Low,
                    animationEvent.Z.High);
            }

            /// <summary>
            /// Visits an Event_Transparency.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Transparency animationEvent)
            {
                // Writes the four-argument form: transparency pair then duration pair.
                this.writer_.WriteLine(
                    "Transparency {0} {1} {2} {3}",
                    animationEvent.Transparency.Low,
                    animationEvent.Transparency.High,
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Velocity.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Velocity animationEvent)
            {
                // Pitch and yaw return to degrees while speed is written as stored; nothing
                // follows the speed pair because the loader's paired Velocity form reads six
                // values.
                this.writer_.WriteLine(
                    "Velocity {0} {1} {2} {3} {4} {5}",
                    Angle.RadiansToDegrees(animationEvent.Pitch.Low),
                    Angle.RadiansToDegrees(animationEvent.Pitch.High),
                    Angle.RadiansToDegrees(animationEvent.Yaw.Low),
                    Angle.RadiansToDegrees(animationEvent.Yaw.High),
                    animationEvent.Speed.Low,
                    animationEvent.Speed.High);
            }

            /// <summary>
            /// Visits an Event_VelocityRotate.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_VelocityRotate animationEvent)
            {
                // Writes the six-argument form, pitch and yaw pairs in degrees followed by the
                // duration pair, which the loader's six-argument VelocityRotate case reads.
                this.writer_.WriteLine(
                    "VelocityRotate {0} {1} {2} {3} {4} {5}",
                    Angle.RadiansToDegrees(animationEvent.Pitch.Low),
                    Angle.RadiansToDegrees(animationEvent.Pitch.High),
                    Angle.RadiansToDegrees(animationEvent.Yaw.Low),
                    Angle.RadiansToDegrees(animationEvent.Yaw.High),
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }

            /// <summary>
            /// Visits an Event_Wait.
            /// </summary>
            /// <param name="animationEvent">Event to visit.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Visit(Event_Wait animationEvent)
            {
                // Only the duration pair is written, matching the loader's two-argument Wait case.
                this.writer_.WriteLine(
                    "Wait {0} {1}",
                    animationEvent.Duration.Low,
                    animationEvent.Duration.High);
            }
        }
    }
}
