/*
 * Receives stepwise progress, optional info, status text and an end signal.
 */
using System;

namespace Dratavex.Progress
{
  public interface IProgressReport
  {
    void Step();
    void Step(string info);
    void UpdateStatus(string status);
    void End();
  }
}
