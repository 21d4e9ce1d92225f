// Stand-in for Google Play In-App Review (Google.Play.Review): without the Play Store the review flow reports an error.
using UnityEngine;

namespace Google.Play.Review
{
    public enum ReviewErrorCode
    {
        NoError,
        ErrorRequestingFlow,
        ErrorLaunchingFlow
    }

    public class PlayReviewInfo
    {
    }

    public class VoidResult
    {
    }

    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        private readonly TResult _result;

        public PlayAsyncOperation(TResult result, TError error)
        {
            _result = result;
            Error = error;
        }

        /// <summary>
        /// The operation counts as finished from the start, so a coroutine yielding on it resumes
        /// on its next pass.
        /// </summary>
        public override bool keepWaiting => false;

        public TError Error { get; }

        public TResult GetResult() => _result;
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            Debug.Log("ReviewManager.RequestReviewFlow(): no Play Store");
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(null, ReviewErrorCode.ErrorRequestingFlow);
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("ReviewManager.LaunchReviewFlow(): no Play Store");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(null, ReviewErrorCode.ErrorLaunchingFlow);
        }
    }
}
