using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dratavex.Error;
namespace Dratavex.IO
{
	/// <summary>
	/// Represents that result of a question asked within a multiple choice interaction.
	/// </summary>
	[Serializable]
	public class MCQQuestionPageData : ISerializable
	{
		/// <summary>
		/// The current version of this class.
		/// Increment this value whenever you change any of the member variables.
		/// </summary>
		private static int currentVersion = 2;
		/// <summary>
		/// The name of this question or this page.
		/// </summary>
		private string name;
		/// <summary>
		/// The GUID of the speaker in the scene.
		/// </summary>
		private int speaker;
		/// <summary>
		/// The GUID of the question text in the scene.
		/// </summary>
		private Guid questionTextGuid;
		/// <summary>
		/// The text of the question.
		/// </summary>
		private string question;
		/// <summary>
		/// The GUIDs of all the answers.
		/// </summary>
		private List<Guid> answerTextGuids;
		/// <summary>
		/// The text of all the answers.
		/// </summary>
		private List<string> answers;
		/// <summary>
		/// The number of answers to show at any one time.
		/// </summary>
		private int answersShown;
		/// <summary>
		/// True if the order of answers should be randomised.
		/// </summary>
		private bool randomiseAnswerOrder;
		/// <summary>
		/// Initialise a new instance of the <see cref="MCQQuestionPageData"/> class.
		/// </summary>
		/// <param name="name">The name of this question or this page.</param>
		/// <param name="speaker">The GUID of the speaker in the scene.</param>
		/// <param name="questionTextGuid">The GUID of the question text in the scene.</param>
		/// <param name="answerTextGuids">The GUIDs of all the answers.</param>
		/// <param name="answersShown">The number of answers to show at any one time.</param>
		public MCQQuestionPageData(string name, int speaker, Guid questionTextGuid, IEnumerable<Guid> answerTextGuids, int answersShown)
		{
			// Represents a single question page: its name, speaker, localised question and answer
			// text, and display options.
			this.name = name;
			this.speaker = speaker;
			this.questionTextGuid = questionTextGuid;
			// The sequence is copied into a new list, so later changes to the caller's collection
			// do not affect this page. A null argument throws.
			this.answerTextGuids = new List<Guid>(answerTextGuids);
			// No check is made that this is within the number of answers. For example, 4 with 6
			// answers shows four of the six.
			this.answersShown = answersShown;
		}
		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialisation.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The plain question and answers text is not written. randomiseAnswerOrder is false
			// unless set after construction.
			info.AddValue("version", currentVersion);
			info.AddValue("name", name);
			info.AddValue("speaker", speaker);
			info.AddValue("questionTextGuid", questionTextGuid);
			info.AddValue("answerTextGuids", answerTextGuids);
			info.AddValue("answersShown", answersShown);
			info.AddValue("randomiseAnswerOrder", randomiseAnswerOrder);
		}

		private MCQQuestionPageData(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("name");
			speaker = info.GetInt32("speaker");
			questionTextGuid = (Guid)info.GetValue("questionTextGuid", typeof(Guid));
			answerTextGuids = (List<Guid>)info.GetValue("answerTextGuids", typeof(List<Guid>));
			answersShown = info.GetInt32("answersShown");
			randomiseAnswerOrder = info.GetBoolean("randomiseAnswerOrder");
		}
		/// <summary>
		/// Gets or sets the name of this question or this page.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		/// <summary>
		/// Gets or sets the GUID of the speaker in the scene.
		/// </summary>
		public int Speaker
		{
			get { return speaker; }
			set { speaker = value; }
		}
		/// <summary>
		/// The GUID of the question text in the scene.
		/// </summary>
		public Guid QuestionTextGuid
		{
			get { return questionTextGuid; }
			set { questionTextGuid = value; }
		}
		/// <summary>
		/// Gets or sets the text of the question.
		/// </summary>
		public string DeprecatedNonLocalisedQuestion
		{
			get { return question; }
			set { question = value; }
		}
		/// <summary>
		/// Gets or sets the GUIDs of the localised answers.
		/// </summary>
		public List<Guid> AnswerTextGuids
		{
			// Unlike the constructor, this setter stores the given list as is, without copying it.
			get { return answerTextGuids; }
			set { answerTextGuids = value; }
		}
		/// <summary>
		/// Gets or sets the answers to the questions.
		/// </summary>
		/// <remarks>
		/// This property is for subclasses only. It will always return
		/// <see langword="null"/> if the class version is &gt;= 1.
		/// </remarks>
		public List<string> DeprecatedNonLocalisedAnswers
		{
			get { return answers; }
			set { answers = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the order of answers should be
		/// randomised.
		/// </summary>
		public bool RandomAnswerOrder
		{
			get { return randomiseAnswerOrder; }
			set { randomiseAnswerOrder = value; }
		}
		/// <summary>
		/// Gets or sets the number of answers to show at any one time.
		/// </summary>
		public int AnswersShown
		{
			get { return answersShown; }
			set { answersShown = value; }
		}
	}
}
