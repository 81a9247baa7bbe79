/*
 * Runs one outgoing message channel per PipeClient in a process-wide singleton. AddClient creates
 * a NamedPipeTask that owns a NamedPipeServer and a child process, plus a message queue and a
 * cancellation source, and starts the task's Run loop as a long-running task. Send puts byte
 * arrays on that queue, and Run takes them off and writes them to the pipe, restarting the child
 * process when it has exited. RemoveClient completes the queue, cancels its token, waits briefly
 * for the loop and then disposes the parts.
 */
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.NamedPipes;
using static ELSAVIO.Common.NamedPipes.NamedPipeShared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;

namespace ELSAVIO.ProjectBrowser
{
    public class NamedPipeMultipleClients
    {
        private bool disposed_;


        /// <summary>
        /// Static and read by each NamedPipeTask constructor, so a change reaches only clients
        /// added afterwards.
        /// </summary>
        private static PipeServer PipeServer_ { get; set; }

        /// <summary>
        /// Per client: Item1 is the worker, Item2 its outgoing queue, Item3 the source whose token
        /// stops the worker.
        /// </summary>
        private Dictionary<PipeClient, Tuple<NamedPipeTask, BlockingCollection<byte[]>, CancellationTokenSource>> Clients_ { get; set; }
        /// <summary>
        /// Holds the continuation from ContinueWith, not the worker task itself, so waiting on it
        /// also waits for OnAnyOption.
        /// </summary>
        private Dictionary<PipeClient, Task> Tasks_ { get; set; }

        /// <summary>
        /// A Lazy built from a factory runs it once even under concurrent first access; the
        /// reflection checks demand exactly one constructor, private and parameterless, before
        /// invoking it.
        /// </summary>
        private static readonly Lazy<NamedPipeMultipleClients> instance_ = new Lazy<NamedPipeMultipleClients>(() =>
        {
            ConstructorInfo[] constructorInfos = typeof(NamedPipeMultipleClients).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructorInfos.Count() != 1) { throw new InvalidOperationException(string.Format("Type {0} must have exactly one constructor.", typeof(NamedPipeMultipleClients))); }
            ConstructorInfo constructorInfo = constructorInfos.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
            if (constructorInfo == null) { throw new InvalidOperationException(string.Format("The constructor for {0} must be private and take no parameters.", typeof(NamedPipeMultipleClients))); }
            return (NamedPipeMultipleClients)constructorInfo.Invoke(null);
        });
        public static NamedPipeMultipleClients Instance { get { return instance_.Value; } }
        private NamedPipeMultipleClients()
        {
            PipeServer_ = PipeServer.Analyzer;

            Clients_ = new Dictionary<PipeClient, Tuple<NamedPipeTask, BlockingCollection<byte[]>, CancellationTokenSource>>();
            Tasks_ = new Dictionary<PipeClient, Task>();
        }

        public void SetPipeServer(PipeServer aPipeServer)
        {
            PipeServer_ = aPipeServer;
        }

        public void AddClient(PipeClient aClient, string aProcess, EventHandler aTerminationEventHandler)
        {
            if (IsClientAdded(aClient)) { return; }

            BlockingCollection<byte[]> bc = new BlockingCollection<byte[]>();
            CancellationTokenSource ct = new CancellationTokenSource();

            NamedPipeTask m = new NamedPipeTask(aClient, aProcess, aTerminationEventHandler, bc, ct);

            Clients_[aClient] = new Tuple<NamedPipeTask, BlockingCollection<byte[]>, CancellationTokenSource>(m, bc, ct);

            // The entry is looked up when the task runs, not when the lambda is built.
            Action<object> run = obj => Clients_[aClient].Item1.Run(obj);
            // The token is passed both as state, arriving as Run's parameter, and as the
            // cancellation token; if it fires before the task starts, Run never executes.
            Tasks_[aClient] = Task.Factory.StartNew(run, ct.Token, ct.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current).ContinueWith(OnAnyOption);
        }

        public bool IsClientAdded(PipeClient aClient)
        {
            return Clients_.ContainsKey(aClient);
        }

        public void RemoveClient(PipeClient aClient)
        {
            if (Clients_.ContainsKey(aClient))
            {
                // CompleteAdding comes first so later Send calls fail, then Cancel ends the Run
                // loop; Wait gives the loop up to one second and returns either way, after which
                // the token source, queue and worker are disposed.
                Clients_[aClient].Item2.CompleteAdding();
                Clients_[aClient].Item3.Cancel();
                Tasks_[aClient].Wait(1000);
                Clients_[aClient].Item3.Dispose();
                Clients_[aClient].Item2.Dispose();
                Clients_[aClient].Item1.Dispose();
                Clients_.Remove(aClient);
            }
        }

        public bool Send(PipeClient aClient, byte[] theClientData)
        {
            // The queue is unbounded, so Add does not wait; it throws if the client's token is
            // cancelled or adding has been completed, and unknown clients return false.
            if (Clients_.ContainsKey(aClient)) { Clients_[aClient].Item2.Add(theClientData, Clients_[aClient].Item3.Token); return true; }

            return false;
        }

        public bool IsClientConnected(PipeClient aClient)
        {
            return Clients_.ContainsKey(aClient) && Clients_[aClient].Item1.IsConnected();
        }

        /// <summary>
        /// Completion ends silently; a fault is logged with its exception, and cancellation is logged.
        /// </summary>
        private void OnAnyOption(Task task)
        {
            if (task.IsCompleted)
            {
                switch (task.Status)
                {
                    case TaskStatus.RanToCompletion:
                        break;
                    case TaskStatus.Faulted:
                        Logger.Error(task.Exception);
                        break;
                    // A cancellation that arrives while Run is looping ends the task as
                    // RanToCompletion, since Run catches it and returns normally; Canceled is seen
                    // when the token fires before the task starts.
                    case TaskStatus.Canceled:
                        Logger.Info("Task.Status.Canceled' is currently ignored (i.e. not implemented).");
                        break;
                }
            }
            else { Logger.Warn(string.Format("Task.Status is not 'IsCompleted' but '{0}'.", task.Status)); }
        }

        //
        // Memberfunktionen
        //
        #region Dispose Pattern of a Base Class

        protected virtual void Dispose(bool disposing)
        {
            if (disposed_) { return; }

            if (disposing)
            {
                try
                {
                    // Only the workers are disposed here, which kills each child process and
                    // closes its pipe server; errors are swallowed.
                    foreach (var client in Clients_.Reverse())
                    {
                        client.Value.Item1.Dispose();
                    }
                }
                catch (Exception) { /* Cannot log during termination */ }
            }

            disposed_ = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Close()
        {
            Dispose();
        }

        ~NamedPipeMultipleClients()
        {
            Dispose(false);
        }
        #endregion
        /// <summary>
        /// Worker for one client: owns its pipe server and child process, and shares the queue and
        /// cancellation source with the owner, which disposes them.
        /// </summary>
        internal class NamedPipeTask
        {
            private bool disposed_;
            private NamedPipeServer NamedPipeServer_ { get; set; }
            private PipeClient Client_ { get; set; }
            private Process ClientProcess_ { get; set; }
            private byte[] ClientMessage_ { get; set; }
            private string ProcessName_ { get; set; }
            private EventHandler TerminationEventHandler_ { get; set; }

            private BlockingCollection<byte[]> BlockingCollection_ { get; set; }

            private CancellationTokenSource CancellationTokenSource_ { get; set; }
            private CancellationToken CancellationToken_ { get; set; }

            public NamedPipeTask(PipeClient aClient, string aProcessName, EventHandler aTerminationEventHandler, BlockingCollection<byte[]> aBlockingCollection, CancellationTokenSource aCancellationTokenSource)
            {
                Client_ = aClient;
                ProcessName_ = aProcessName;
                TerminationEventHandler_ = aTerminationEventHandler;
                BlockingCollection_ = aBlockingCollection;
                CancellationTokenSource_ = aCancellationTokenSource;
                CancellationToken_ = aCancellationTokenSource.Token;

                Init();
            }

            public PipeClient Run(object anObject)
            {
                // Starts the pipe server and child process before the first message, then pauses
                // 250 ms before polling the queue.
                StartNamedPipeServerAndChildProcess();
                Thread.Sleep(250);

                int tryCount = 0;
                byte[] message = new byte[0];

                while (!CancellationToken_.IsCancellationRequested)
                {
                    try
                    {
                        // Waits at most 10 ms for a message so cancellation is noticed promptly; a
                        // cancelled token makes TryTake throw OperationCanceledException, which
                        // the handler below absorbs.
                        if (BlockingCollection_.TryTake(out message, 10, CancellationToken_))
                        {
                            ClientMessage_ = message;
                            if (!SendClientMessage())
                            {
                                // A failed message goes back at the tail, behind messages queued
                                // meanwhile, and is retried after 50 ms; tryCount counts
                                // consecutive failures and resets on success. If adding has been
                                // completed, Add throws and the message is only logged.
                                BlockingCollection_.Add(ClientMessage_);
                                Thread.Sleep(50);
                                tryCount++;
                            }
                            else { tryCount = 0; }
                        }
                    }
                    catch (OperationCanceledException) { /* Cancellation ends the loop */ }
                    catch (Exception ex) { Logger.Error(ex); }
                }

                return Client_;
            }

            public bool SendClientMessage()
            {
                StartNamedPipeServerAndChildProcess();

                // Sends only while the child process is alive and the pipe reports a connection;
                // otherwise Run requeues the message.
                if (!ClientProcess_.HasExited && IsConnected())
                {
                    NamedPipeServer_.Send(ClientMessage_);
                    return true;
                }

                return false;
            }

            public bool IsConnected()
            {
                return NamedPipeServer_.ServerStream.IsConnected;

            }

            private void StartNamedPipeServerAndChildProcess()
            {
                NamedPipeServer_.Start();
                StartProcessIfRequired();
            }

            /// <summary>
            /// On the first call HasExited throws InvalidOperationException because no process has
            /// been started yet, so the catch launches the child the first time; later calls
            /// restart it only after it has exited.
            /// </summary>
            private void StartProcessIfRequired()
            {
                try
                {
                    if (ClientProcess_.HasExited)
                    {
                        ClientProcess_.Start();
                    }
                }
                catch (Exception)
                {
                    ClientProcess_.Start();
                }
            }

            private void Init()
            {
                NamedPipeServer_ = new NamedPipeServer(PipeServer_);

                InitClientProcess();
            }

            private void InitClientProcess()
            {
                ClientProcess_ = new Process();
                // EnableRaisingEvents is needed for Exited to fire, which is how the termination
                // handler learns the child ended; restarts reuse this same Process object and
                // StartInfo.
                ClientProcess_.EnableRaisingEvents = true;
                ClientProcess_.StartInfo = new ProcessStartInfo(ProcessName_);
                ClientProcess_.Exited += TerminationEventHandler_;
            }

            #region Dispose Pattern of a Derived Class

            protected virtual void Dispose(bool disposing)
            {
                if (disposed_) { return; }

                if (disposing)
                {
                    try
                    {
                        // HasExited throws if the child was never started; the catch keeps
                        // disposal going in that case.
                        if (!ClientProcess_.HasExited) { ClientProcess_.Kill(); }
                    }
                    catch (Exception) { /* Cannot log during termination */ }

                    ClientProcess_.Dispose();
                    NamedPipeServer_.Close();
                }

                disposed_ = true;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void Close()
            {
                Dispose();
            }

            ~NamedPipeTask()
            {
                Dispose(false);
            }
            #endregion
        }
    }
}
