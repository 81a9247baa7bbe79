/*
 * Lets a viewer-side controller drive a network measurement manager and receive its measurement
 * data. Setup sections are read through DefaultSetup, which reads Manager, so a missing Manager or
 * setup gives null and a logged error instead of an exception. Initializing or starting an
 * acquisition first calls the overridable ManipulateDefaultSetup, which writes the setup to the
 * database and refreshes the setup pages, and then hands off to CNetManagerOperations on a thread
 * pool thread. All viewer requests go through the one ReceiveMeasurementNotification made in the
 * constructor. HandleAcquisitionStarted connects it under ClientId and sends the requests, and
 * HandleAcquisitionStopped and Dispose close it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using ELSAVIO.Common.Logging;
using zalteNia;
using mpNetDispatch;

namespace lorbeVio
{
  /// <summary>
  /// Raises PropertyChanged for bound views and, on Dispose, closes and disposes the shared
  /// measurement notification; most public methods log exceptions rather than throw them.
  /// </summary>
  public class ControllerBase : IDisposable, System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// An ID to identify a client. One id for each viewer.
    /// </summary>
    private string clientId;

    /// <summary>
    /// The notification class that receives stuff.
    /// </summary>
    protected readonly ReceiveMeasurementNotification receiveMeasurementNotification;

    /// <summary>
    /// Raised only through NotifyPropertyChanged, which logs any exception thrown by a handler.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Manager is stored without a null check. The notification field is readonly, so every viewer
    /// request made on this controller shares the one instance created here.
    /// </summary>
    protected ControllerBase(INetManager netManager)
    {
      Manager = netManager;
      receiveMeasurementNotification = new ReceiveMeasurementNotification();
    }

    /// <summary>
    /// Gets and set the net manager.
    /// </summary>
    public INetManager Manager { get; set; }

    /// <summary>
    /// To identify the client
    /// </summary>
    public string ClientId {
      // A null, empty or whitespace id is replaced on first read by "ControllerBase." plus a new
      // GUID, and kept after that. Assigning whitespace therefore makes the next read generate a
      // fresh id.
      get {
        if (string.IsNullOrWhiteSpace(clientId))
          clientId = "ControllerBase." + Guid.NewGuid().ToString();
        return clientId;
      }
      set { clientId = value; }
    }

    /// <summary>
    /// Every section property below calls this getter twice. With a null Manager, one section read
    /// logs "Manager is null" and then "DefaultSetup is null" before returning null.
    /// </summary>
    public INetSetup DefaultSetup {
      get {
        if (Manager != null) {
          return Manager.DefaultSetup;
        } else {
          Logger.Error("Manager is null");
          return null;
        }
      }
    }

    public INetAcquisition Acquisition {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Acquisition;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetTriggers Triggers {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Triggers;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetProcessing Processing {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Processing;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetImpact Impact {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Impact;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSaving Saving {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Saving;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetThroughput Throughput {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Throughput;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSteppedSine SteppedSine {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.SteppedSine;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSound Sound {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Sound;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSRS SRS {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.SRS;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSinRed SinRed {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.SinRed;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetShockCapture ShockCapture {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.ShockCapture;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetRpm Rpm {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Rpm;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetInputChannels InputChannels {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.InputChannels;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetTransducers Transducers {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.Transducers;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public INetSourceChannels SourceChannels {
      get {
        if (DefaultSetup != null) {
          return DefaultSetup.SourceChannels;
        } else {
          Logger.Error("DefaultSetup is null");
          return null;
        }
      }
    }

    public ReceiveMeasurementNotification MeasurementNotification
    {
      get { return receiveMeasurementNotification; }
    }


    /// <summary>
    /// Notify the property changed event
    /// </summary>
    /// <param name="propertyName">Name of the property that has changed. Use the attribute [CallerMemberName] to set automatically the name of the caller.</param>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
      try {
        // The null-conditional call makes raising the event with no subscribers do nothing.
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Default implementation. Override appropriately
    /// </summary>
    public virtual void ManipulateDefaultSetup()
    {
      try {
        Logger.Info(string.Empty);
        // The setup is written to the database whose filename and project id come from the
        // reference DB. If the write throws, the catch skips the page refresh on the next line.
        CNetManagerOperations.WriteNetSetupToDatabaseAndUpdateViewers(Manager, DefaultSetup,
                                                                      ELSAVIO.Common.DBH.GetDatabaseFilenameFromReferenceDB(),
                                                                      ELSAVIO.Common.DBH.GetDatabaseProjectIdFromReferenceDB());
        Manager.UpdateSetupPages();
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Restore the default saetup with the original parameters.
    /// </summary>
    /// <param name="sendInitAcq">Optional. Initialize the acquisition after restoring. Default = true</param>
    public void RestoreOriginalValues(bool sendInitAcq = true)
    {
      try {
        Logger.Debug(string.Empty);
        // The setup is restored in memory before it is persisted, so the database write and the
        // viewer update carry the restored values.
        DefaultSetup.RestoreOriginalValues();
        CNetManagerOperations.WriteNetSetupToDatabaseAndUpdateViewers(Manager, DefaultSetup,
                                                                      ELSAVIO.Common.DBH.GetDatabaseFilenameFromReferenceDB(),
                                                                      ELSAVIO.Common.DBH.GetDatabaseProjectIdFromReferenceDB());
        Manager.UpdateSetupPages();
        // With sendInitAcq, restoring the viewer panes waits on a pool thread until initialization
        // has run. Otherwise the panes are restored here at once. In both cases this method
        // returns without waiting for initialization.
        if (sendInitAcq)
          ThreadPool.QueueUserWorkItem(SendInitAcquisitionEvent);
        else
          Manager.DefaultSetup.RestoreSelectionlViewerPanes(Manager);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Forward the init acquisition function and restore viewer settings.
    /// </summary>
    /// <param name="state">Arbitrary state (not used).</param>
    private void SendInitAcquisitionEvent(object state)
    {
      // Initialization must finish before the viewer panes are restored. Exceptions here are
      // logged, since on a thread pool thread they would end the process.
      try {
        CNetManagerOperations.InitializeAcquisition(Manager);
        Manager.DefaultSetup.RestoreSelectionlViewerPanes(Manager);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Initializes the acquisition
    /// </summary>
    public virtual void InitializeAcquisition()
    {
      try {
        // The method group binds to the private overload taking object state, because
        // QueueUserWorkItem needs a WaitCallback. The call returns once the work is queued.
        ThreadPool.QueueUserWorkItem(InitializeAcquisition);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Starts the acquisition
    /// </summary>
    public virtual void StartAcquisition()
    {
      try {
        // Queued like InitializeAcquisition. The running check and the setup write happen later on
        // the pool thread, not here.
        ThreadPool.QueueUserWorkItem(StartAcquisition);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    private void StartAcquisition(object state)
    {
      try {
        Logger.Info("Enter");
        // A running acquisition is left alone, so its setup is not written to the database again
        // and it is not started a second time.
        if (Manager.Acquisition.IsRunning) {
          Logger.Debug("Acquisition is already running");
          return;
        }
        ManipulateDefaultSetup();
        // The setup is persisted by ManipulateDefaultSetup before the start call, so an override
        // of that method runs before every start.
        CNetManagerOperations.StartAcquisition(Manager,true,null);
        Logger.Info("Leave");
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    private void InitializeAcquisition(object state)
    {
      try {
        Logger.Info("Enter");
        // Same guard as StartAcquisition. Initialization is skipped entirely while an acquisition
        // runs.
        if (Manager.Acquisition.IsRunning) {
          Logger.Debug("Acquisition is already running");
          return;
        }

        // write setup parameters to database
        ManipulateDefaultSetup();

        // write setup parameters to manager
        CNetManagerOperations.InitializeAcquisition(Manager);
        Logger.Info("Leave");
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    public virtual void StopAcquisition()
    {
      try {
        Logger.Debug(string.Empty);
        // Returns as soon as the work is queued. The running check happens later on the pool
        // thread.
        ThreadPool.QueueUserWorkItem(StopAcquisition);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    private void StopAcquisition(object state)
    {
      try {
        Logger.Debug("async");
        // Stopping an acquisition that is not running does nothing.
        if (Manager.Acquisition.IsRunning) {
          CNetManagerOperations.StopAcquisition(Manager,true);
        }
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Closes the measurement pipe
    /// </summary>
    public void CloseMeasurementPipe()
    {
      try {
        Logger.Debug(string.Empty);
        // Also reached from HandleAcquisitionStopped and from Dispose.
        receiveMeasurementNotification.CloseConnection();
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Registers several requests for one viewer in one call. Each tuple holds a name and two
    /// channel numbers, passed on unchanged.
    /// </summary>
    public virtual void AddNetViewer(string viewerId, List<(string thePeader, int theChannel1, int theChannel2)> requests)
    {
      try {
        receiveMeasurementNotification.AddDataViewerRequest(viewerId, requests);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Registers a single request. When no excitation channel is given, -1 is passed through as it
    /// stands.
    /// </summary>
    public virtual void AddNetViewer(string viewerId, string type, int channelResponse, int channelExitation = -1)
    {
      try {
        receiveMeasurementNotification.AddDataViewerRequest(viewerId, type, channelResponse, channelExitation);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Is there an message in the wait queue intended for this viewer?
    /// </summary>
    /// <returns>true if a message for this viewer is avaiable, false if not</returns>
    public bool MessageAvailable()
    {
      try {
        Logger.Debug("Message available?");
        string messageStart = string.Empty;
        string messageDVId = string.Empty;
        // A message is treated as addressed to this controller only in the form "prefix:id". For
        // example, "DATA-RCV:ControllerBase.1234" returns true when ClientId is
        // "ControllerBase.1234". "DATA-RCV:a:b" splits into three parts, so both fields stay empty
        // and the result is false.
        string message = receiveMeasurementNotification.GetTopMostMessage();
        if (string.IsNullOrEmpty(message))
          return false;
        string[] parts = message.Split(':');
        if (parts.Length == 2) {
          messageStart = parts[0];
          messageDVId = parts[1];
        }

        if (string.IsNullOrEmpty(messageStart) || string.IsNullOrEmpty(messageDVId))
          return false;
        // Reading ClientId here can generate and store an id if none was set.
        if (messageStart != "DATA-RCV" || messageDVId != ClientId)
          return false;
        Logger.Debug("Message available returns true.");
        return true;
      } catch (Exception exc) {
        Logger.Error(exc);
        return false;
      }
    }

    public void ClearNetViewers()
    {
      // Unlike most methods here, exceptions from clearing are not caught and reach the caller.
      receiveMeasurementNotification.ClearDataViewers();
    }

    public void UnlockDataStreamPipe()
    {
      try {
        // The pipe is identified by ClientId, so it must match the id used when connecting in
        // HandleAcquisitionStarted.
        CNetMeasurementsReceiver.UnlockDataStreamPipe(ClientId, false);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    public void HandleAcquisitionStarted()
    {
      try {
        Logger.Debug(string.Empty);
        // The result of this first Connection call is ignored. SendRequest calls Connection again
        // and sends the requests only if that second call returns true.
        receiveMeasurementNotification.Connection(ClientId, "Viewer_");
        SendRequest();
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    /// <summary>
    /// Passes the request to the measurement notifier. Additional function calls with base class external usage
    /// Some have different signatures.
    /// </summary>
    public void SendRequest()
    {
      try {
        if (string.IsNullOrEmpty(ClientId)) {
          Logger.Error("SendeRequest: clientId not specified");
          return;
        }

        // Requests are sent only when the connection under ClientId with the "Viewer_" prefix
        // succeeds. A false result ends the call silently, with no log entry.
        if (receiveMeasurementNotification.Connection(ClientId, "Viewer_"))
          receiveMeasurementNotification.SendRequest();
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    public void CleanClientViewerRequests(string clientId, string viewerId)
    {
      try {
        // Uses the clientId parameter, not this controller's ClientId, so requests of other
        // clients can be cleaned through this call.
        CNetManagerOperations.CleanClientViewerRequests(Manager, clientId, viewerId);
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    public void HandleAcquisitionStopped()
    {
      try {
        Logger.Debug(string.Empty);
        // Closing the pipe is the only step taken when acquisition stops. Registered viewer
        // requests stay in the notification.
        CloseMeasurementPipe();
      } catch (Exception exc) {
        Logger.Error(exc);
      }
    }

    public void Dispose()
    {
      // The pipe is closed before the notification is disposed. CloseMeasurementPipe logs its own
      // exceptions, but an exception from Dispose on the next line reaches the caller.
      CloseMeasurementPipe();
      receiveMeasurementNotification?.Dispose();
    }
  }
}
