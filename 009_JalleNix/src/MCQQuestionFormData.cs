using System.Collections.Generic;
using Dratavex.IO;
using System.Runtime.CompilerServices;
using System;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Data for MCQ Question forms
    /// Basically separated out so that this code can be shared between the single
    /// MCQ Question form - and its parent Grouped MCQ question form.
    /// 
    /// This class has everything to do with interfacing a list/localeGUID with the GUI.
    /// There is no load/save of xml involved, it is assumed data is done already
    /// and here for the user to play with.
    /// </summary>
    internal class MCQQuestionFormData
    {
        /// <summary>
        /// Every lookup and write in this class uses this one locale.
        /// </summary>
        Guid localeGuid;
        LocalisedStringTable localisedStringTable;

        Guid questionTextGuid;
        string questionText;

        /// <summary>
        /// answerTextGuids and answerText are parallel lists: index i of one belongs to index i of
        /// the other, so every add or remove must change both together.
        /// </summary>
        List<Guid> answerTextGuids = new List<Guid>();
        List<string> answerText = new List<string>();

        /// <summary>
        /// Create form data with the given <paramref name="localeGuid"/>,
        /// <paramref name="localisedStringTable"/>, and populates the GUI with it
        /// using the given <paramref name="questionTextGuid"/> and
        /// <paramref name="answerTextGuids"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MCQQuestionFormData(Guid localeGuid, LocalisedStringTable localisedStringTable, Guid questionTextGuid, IEnumerable<Guid> answerTextGuids)
        {
            this.localeGuid = localeGuid;
            this.localisedStringTable = localisedStringTable;
            this.questionTextGuid = questionTextGuid;
            // The question text is read once here; edits made later through QuestionText stay
            // local until UpdateStringTable writes them back.
            this.questionText = localisedStringTable.GetLocaleString(questionTextGuid, localeGuid);

            foreach (var answerGuid in answerTextGuids)
            {
                this.answerTextGuids.Add(answerGuid);
                this.answerText.Add(localisedStringTable.GetLocaleString(answerGuid, localeGuid));
            }
        }

        /// <summary>
        /// Create form data for a new question with the given number of empty answers; the
        /// question and its answers are registered in <paramref name="localisedStringTable"/>.
        /// </summary>
        internal MCQQuestionFormData(Guid localeGuid, LocalisedStringTable localisedStringTable, int numberOfAnswers)
        {
            this.localeGuid = localeGuid;
            this.localisedStringTable = localisedStringTable;
            this.questionText = "";
            this.questionTextGuid = localisedStringTable.AddLocaleString(localeGuid, questionText);

            AddAnswers(numberOfAnswers, "");
        }

        /// <summary>
        /// Add the given number of <paramref name="answersToAdd"/> with the given
        /// <paramref name="defaultText"/>.
        /// New string has GUID allocated to it, which is required.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAnswers(int answersToAdd, string defaultText)
        {
            for (int i = 0; i < answersToAdd; ++i)
            {
                // Each new answer is registered in the table straight away so it gets a GUID,
                // before the text is stored locally.
                answerTextGuids.Add(localisedStringTable.AddLocaleString(localeGuid, defaultText));
                answerText.Add(defaultText);
            }
        }

        /// <summary>
        /// Remove the given number of <paramref name="answersToRemove"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAnswers(int answersToRemove)
        {
            // Answers are removed from the end of the list. A count above the number of answers,
            // or below zero, makes RemoveRange throw, and the table entries of removed answers are
            // left registered.
            answerTextGuids.RemoveRange(answerTextGuids.Count - answersToRemove, answersToRemove);
            answerText.RemoveRange(answerText.Count - answersToRemove, answersToRemove);
        }

        /// <summary>
        /// Unregister all strings using in the form (question and answers)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterAllStrings()
        {
            // Only the answers still in the lists are unregistered, so answers already dropped by
            // RemoveAnswers are not reached here.
            localisedStringTable.RemoveLocalisedString(questionTextGuid);

            for (int a = 0; a < answerTextGuids.Count; ++a)
            {
                localisedStringTable.RemoveLocalisedString(answerTextGuids[a]);
            }
        }

        /// <summary>
        /// Update the localised string table with the current values in the form,
        /// allows for registration of strings, and letting the user change them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateStringTable()
        {
            // Writes every local value back into the table, including answers whose text did not
            // change.
            localisedStringTable.SetLocaleString(questionTextGuid, localeGuid, questionText);

            for (int a = 0; a < answerTextGuids.Count; ++a)
            {
                localisedStringTable.SetLocaleString(answerTextGuids[a], localeGuid, answerText[a]);
            }
        }

        public Guid QuestionTextGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return questionTextGuid;
            }
        }

        public IEnumerable<Guid> AnswerTextGuids
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return answerTextGuids;
            }
        }

        public int NumberOfAnswers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return answerTextGuids.Count;
            }
        }

        public string QuestionText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return questionText;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                questionText = value;
            }
        }

        /// <summary>
        /// The live list is returned, so callers edit answer text in place; changing its length
        /// would break the pairing with answerTextGuids.
        /// </summary>
        public List<string> AnswerText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return answerText;
            }
        }
    }
}
