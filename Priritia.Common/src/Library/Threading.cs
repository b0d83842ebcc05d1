using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Action = System.Action;
using IDisposable = System.IDisposable;

namespace Priritia.Common.Library.System.Threading
{
    /// <summary>
    /// One named mutex per program and machine session, so a second instance sees the first.
    /// </summary>
    public static class MutexHelper
    {
        private static readonly string MutexName = @"Local\" + (Assembly.GetEntryAssembly() ?? typeof(MutexHelper).Assembly).GetName().Name;

        public static bool IsMutexAlreadyCreated()
        {
            using (new Mutex(false, MutexName, out var createdNew))
            {
                return !createdNew;
            }
        }

        /// <returns>true when this call created the mutex, false when another instance holds it.</returns>
        public static bool CreateANewMutex(ref Mutex mutex)
        {
            mutex = new Mutex(false, MutexName, out var createdNew);
            return createdNew;
        }
    }

    /// <summary>
    /// A thread of its own that runs queued work, in order, until it is disposed.
    /// </summary>
    public sealed class MessagingThread : IDisposable
    {
        private readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();
        private Thread m_thread;

        public void StartMessagePump()
        {
            m_thread = new Thread(() =>
            {
                foreach (var action in m_queue.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true, Name = "Messaging Thread" };
            m_thread.Start();
        }

        public void Post(Action action)
        {
            m_queue.Add(action);
        }

        /// <summary>
        /// Work already queued still runs; the thread ends after it.
        /// </summary>
        public void Dispose()
        {
            m_queue.CompleteAdding();
            if (m_thread != null && m_thread != Thread.CurrentThread)
            {
                m_thread.Join();
            }
            m_thread = null;
        }
    }

    /// <summary>
    /// A task factory bound to one scheduler; with none given, the scheduler of the thread that
    /// creates it.
    /// </summary>
    public class TaskFactoryWrapper
    {
        public TaskFactoryWrapper(TaskScheduler scheduler)
        {
            Factory = new TaskFactory(scheduler ?? (SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Current));
        }

        public TaskFactory Factory { get; }
    }

    public static class ThreadingHelper
    {
        /// <summary>
        /// Runs the action on a pool thread, off the caller's stack.
        /// </summary>
        public static Task PostTaskFactoryAction(Action action)
        {
            return Task.Factory.StartNew(action);
        }
    }
}
