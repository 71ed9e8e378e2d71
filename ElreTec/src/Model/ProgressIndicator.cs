/*
 * Forwards progress, status text, errors, info messages and read or write completion from
 * background work to subscribers, keeping the current action text and the last error in static
 * fields.
 */
namespace ElreTec.Model
{
    public static class ProgressIndicator
    {
        private static string _lastError = "";
        private static string _currentAction = "";

        public delegate void ProgressCallback(int percent);
        public static event ProgressCallback OnProgressCallback;

        public delegate void StringCallback(string desc);
        public static event StringCallback OnErrorCallback;
        public static event StringCallback OnDescriptionCallback;
        public static event StringCallback OnInfoCallback;

        public delegate void OperationFinished(bool successful);
        public static event OperationFinished OnReadFinished;
        public static event OperationFinished OnWriteFinished;

        public static void DescribeAction(string desc)
        {
            _currentAction = desc;
            if (OnDescriptionCallback != null)
            {
                OnDescriptionCallback(desc);
            }
        }

        public static string CurrentAction
        {
            get => _currentAction;
        }

        /// <summary>
        /// A value of exactly 100 clears the current action before handlers run, so CurrentAction
        /// reads empty once an operation reports completion; other values leave it unchanged.
        /// </summary>
        public static void HandleProgress(int percent)
        {
            if (percent == 100)
            {
                _currentAction = "";
            }

            if (OnProgressCallback != null)
            {
                OnProgressCallback(percent);
            }
        }

        /// <summary>
        /// The error is stored even when no handler is subscribed.
        /// </summary>
        public static void HandleError(string description)
        {
            _lastError = description;

            if (OnErrorCallback != null)
            {
                OnErrorCallback(_lastError);
            }
        }

        public static void HandleInfo(string description)
        {
            if (OnInfoCallback != null)
            {
                OnInfoCallback(description);
            }
        }

        public static void NotifyReadFinished(bool successful)
        {
            if (OnReadFinished != null)
            {
                OnReadFinished(successful);
            }
        }

        public static void NotifyWriteFinished(bool successful)
        {
            if (OnWriteFinished != null)
            {
                OnWriteFinished(successful);
            }
        }
    }
}
