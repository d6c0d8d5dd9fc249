namespace Dratavex.Error
{
  /// <summary>
  /// Collects error, warning and info messages. Each level offers detail-only and
  /// summary-plus-detail forms, with or without a click callback.
  /// </summary>
  public interface IReport
  {
    /**
    \brief Function that handles whether to change panels.
    */
    void AutoShowOnNewMessage(bool autoShow);

    /**
    \brief Activate the tab page, if it contains any error reports.
    */
    void ShowIfNotEmpty();

    /**
    \brief Let's other classes query whether this report has errors
    */
    bool HasErrors();

    /**
    \brief Report an error with FAULT level.
    \param detail Error detailed string.
    */
    void AddError(string detail);

    /**
    \brief Report an error with FAULT level, with a callback for if the user clicks on the link
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddError(string detail, IReportItemCallback callback);

    /**
    \brief Report an error with FAULT level.
    \param summary Error summary string.
    \param detail Error detailed string.
    */
    void AddError(string summary, string detail);

    /**
    \brief Report an error with FAULT level, with a callback for if the user clicks on the link
    \param summary Error summary string.
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddError(string summary, string detail, IReportItemCallback callback);

    /**
    \brief Report an error with WARNING level.
    \param detail Error detailed string.
    */
    void AddWarning(string detail);

    /**
    \brief Report an error with WARNING level, with a callback for if the user clicks on the link
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddWarning(string detail, IReportItemCallback callback);

    /**
    \brief Report an error with WARNING level.
    \param summary Error summary string.
    \param detail Error detailed string.
    */
    void AddWarning(string summary, string detail);

    /**
    \brief Report an error with WARNING level, with a callback for if the user clicks on the link
    \param summary Error summary string.
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddWarning(string summary, string detail, IReportItemCallback callback);

    /**
    \brief Report an error with INFO level.
    \param detail Error detailed string.
    */
    void AddInfo(string detail);

    /**
    \brief Report an error with INFO level, with a callback for if the user clicks on the link
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddInfo(string detail, IReportItemCallback callback);

    /**
    \brief Report an error with INFO level.
    \param summary Error summary string.
    \param detail Error detailed string.
    */
    void AddInfo(string summary, string detail);

   /**
    \brief Report an error with INFO level, with a callback for if the user clicks on the link
    \param summary Error summary string.
    \param detail Error detailed string.
    \param callback Callback function.
    */
    void AddInfo(string summary, string detail, IReportItemCallback callback);

    /// <summary>
    /// Removes all reported items, after which HasErrors would be expected to report none.
    /// </summary>
    void Clear();
  }

  /// <summary>
  /// Invoked when the user clicks the link of a report item that was added with this callback.
  /// </summary>
  public interface IReportItemCallback
  {
    void ReportItemCallback();
  }
}
