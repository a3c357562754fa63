// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations): an operation a
// DTM completes by hand, possibly on another thread. The caller waits for it (AsyncWaitHandle or Wait) and gets
// its result, or the exception the DTM handed on.
using System;
using System.Threading;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class ManualDtmOperation : IAsyncResult
    {
        private readonly ManualResetEvent completedEvent = new ManualResetEvent(false);
        private readonly AsyncCallback callback;

        public ManualDtmOperation(AsyncCallback callback = null, object asyncState = null)
        {
            this.callback = callback;
            this.AsyncState = asyncState;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => this.completedEvent;

        public bool CompletedSynchronously => false;

        public bool IsCompleted { get; private set; }

        /// <summary>The exception the operation ended with, or null.</summary>
        public Exception Exception { get; private set; }

        public void SetCompleted()
        {
            this.Complete(null);
        }

        public void SetException(Exception exception)
        {
            this.Complete(exception);
        }

        /// <summary>Blocks until the operation is completed and throws the exception it ended with.</summary>
        public void Wait()
        {
            this.completedEvent.WaitOne();
            if (this.Exception != null)
            {
                throw new InvalidOperationException(this.Exception.Message, this.Exception);
            }
        }

        protected void Complete(Exception exception)
        {
            if (this.IsCompleted)
            {
                throw new InvalidOperationException("The operation is already completed.");
            }

            this.Exception = exception;
            this.IsCompleted = true;
            this.completedEvent.Set();
            this.callback?.Invoke(this);
        }
    }

    public class ManualDtmOperation<T> : ManualDtmOperation
    {
        private T result;

        public ManualDtmOperation(AsyncCallback callback = null, object asyncState = null)
            : base(callback, asyncState)
        {
        }

        public void SetResult(T value)
        {
            this.result = value;
            this.Complete(null);
        }

        /// <summary>Blocks until the operation is completed; its result, or the exception it ended with.</summary>
        public T Result
        {
            get
            {
                this.Wait();
                return this.result;
            }
        }
    }
}
