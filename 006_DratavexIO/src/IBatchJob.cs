/*
 * Contract for a batch job that exposes its status and a Run method.
 */
using Dratavex.Resource;
using Dratavex.Utils;

namespace Dratavex.IO {
    public partial interface IBatchJob {
        BatchProcessor.JobStatus Status { get; }
        void Run();
    }
}
