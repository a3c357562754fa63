/*
 * Moves parameter values between the device and the DTM's stored datasets as asynchronous upload
 * and download operations. Each transfer builds a CommunicationJob of read or write requests from
 * the online dataset and starts it with BeginExecute. It then finishes in a completion callback
 * that runs device-specific commands, logs per-parameter errors and completes or fails the
 * ManualDtmOperation. Upload copies online values into the offline dataset, adjusts the poll
 * address and the Mpt-only CJC mapping, then saves with a transaction. Download first adjusts the
 * CJC values in the offline dataset and then writes its editable values. The job, async result and
 * device type fields carry state from the start of a transfer to its completion and cancel calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.AuditTrail;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.Parameter;
using CyraRel.HartDevice.Dtm.Communication.SpecificOperations;
using CyraRel.HartDevice.Dtm.Configuration;
using MmSoftware.DtmManager.FdtIntegration;
using CyraRel.HartUniversal.Dtm;
using Fdt.Dtm.Network;
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.HartDevice.Dtm.Communication
{
    // The OnlineOperation class represents the access to the device (online) and to the DTM data (offline).
  internal class OnlineOperation : OnlineOperationBase
  {
    // Members for asynchronous communication jobs.
    private MmSoftware.DtmManager.Communication.CommunicationJob _uploadCommunicationJob = null;
    private MmSoftware.DtmManager.Communication.CommunicationJob _downloadCommunicationJob = null;
    /// <summary>
    /// Each async result is set when its job starts and cleared at the start of its completion
    /// callback, so a cancel only reaches a job that is still running.
    /// </summary>
    private IAsyncResult _uploadAsyncResult = null;
    private IAsyncResult _downloadAsyncResult = null;
    /// <summary>
    /// Electronic type derived from the active device type name. It is recomputed at the start of
    /// each transfer and read by the completion callbacks for SpecificExecutor and the Mpt check.
    /// </summary>
    private string _deviceDtmType;


    /// <summary>
    /// Registers the transfers as asynchronous with the base class; their results arrive through
    /// the ManualDtmOperation calls in the completion callbacks.
    /// </summary>
    public OnlineOperation(MmSoftware.DtmManager.FdtIntegration.DeviceModelBase deviceModel)
      : base(deviceModel, DtmOperationExecutionType.Asynchronous)
    {
    }

    // Reads data from the device.
    protected override void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, Fdt.ProgressCallback progressCallback)
    {
      if (operation == null)
      {
        throw new ArgumentNullException("operation");
      }

      // Any failure while building or starting the job is reported through the operation rather
      // than thrown; only a null operation throws.
      try
      {
        // Create new instance of CommunicationJob with the task to read the device parameters values.
        this._uploadCommunicationJob = new MmSoftware.DtmManager.Communication.CommunicationJob(DeviceModel, DeviceModel.OnlineDataset.CreateWorkingCopy(), DtmOperationExecutionType.Asynchronous, C("UploadParameters"));

        // Adding read requests to the CommunicationJob.
        IParameterAccess onlineAccess = DeviceModel.OnlineDataset.ParameterAccess;
        IParameterAccess offlineAccess = DeviceModel.OfflineDataset.ParameterAccess;
        // Read requests are added only for online parameters whose Id also exists in the offline
        // dataset; the others are left unread.
        foreach (IParameter onlineParameter in onlineAccess.AllParameters)
        {
          // Cancellation is checked once per parameter; if it throws, the catch below fails the
          // operation and no job is started.
          token.ThrowIfCancellationRequested();

          if (offlineAccess.AllParameters.Any(p => p.Id == onlineParameter.Id))
          {
              this._uploadCommunicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = onlineParameter.Id });
          }
        }

        // The type must be set before BeginExecute because the completion callback reads
        // _deviceDtmType.
        string devicetype = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name;
         _deviceDtmType = DeviceCasing.GetDtmElectrnicType(devicetype);

        // Start sending the requests asynchronously.
          this._uploadAsyncResult = this._uploadCommunicationJob.BeginExecute(asyncResult => this.ReadDataJobComplete(asyncResult, operation, token, progressCallback),
          (progressinfo, asyncState) => this.ReadDataJobProgress(progressinfo, asyncState, progressCallback),
          operation.AsyncState);
      }
      catch (Exception ex)
      {
        // Clearing both fields keeps the cancel method from acting on a job that never started.
        this._uploadAsyncResult = null;
        this._uploadCommunicationJob = null;
        operation.SetException(ex);
      }
    }

    /// <summary>
    /// Takes the first device address of the first active protocol and writes it to the poll
    /// address parameter in both datasets. Nothing changes when no protocol is active or the
    /// offline dataset lacks the parameter. Because it runs after synchronization, this address
    /// replaces the value just copied from the device, before the save.
    /// </summary>
    private void UpdatePollingAddress()
    {
      INetworkData networkData = DeviceModel.NetworkData;
      Fdt.FdtList<Fdt.BusCategory> busses = networkData.ActiveProtocols;
      if (busses != null && busses.Count > 0)
      {
        Guid protocol = busses[0].ProtocolId;
        AddressInfo info = networkData.GetAddressInfo(protocol);

        var offlineAddress = DeviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.PollAddressId);
        var onlineAddress = DeviceModel.OnlineDataset.ParameterAccess.GetParameter(ParameterIds.PollAddressId);
        if (offlineAddress != null)
        {
          (offlineAddress as UIntOfflineParameter).Value = Convert.ToUInt32(((DeviceAddress)info.DeviceAddresses[0]).Address);
          (onlineAddress as UIntOnlineParameter).Value = Convert.ToUInt32(((DeviceAddress)info.DeviceAddresses[0]).Address);
        }
      }
    }

    /// <summary>
    /// The base cancel runs first. The job itself is cancelled only while both fields are set,
    /// which is between BeginExecute and the start of ReadDataJobComplete.
    /// </summary>
    public override void CancelReadDataFromDevice(IAsyncResult asyncResult)
    {
      base.CancelReadDataFromDevice(asyncResult);

      if (this._uploadCommunicationJob != null && this._uploadAsyncResult != null)
      {
          this._uploadCommunicationJob.CancelExecute(this._uploadAsyncResult);
      }
    }

    private void ReadDataJobComplete(IAsyncResult asyncResult, ManualDtmOperation uploadOperation, DtmOperationCancellationToken token, Fdt.ProgressCallback progressCallback)
    {
      try
      {
        // Cleared first, so a cancel arriving during completion no longer targets the finished
        // job.
        this._uploadAsyncResult = null;

        // Retrieve communication result.
          this._uploadCommunicationJob.EndExecute(asyncResult);

        // The steps run in a fixed order: job result, device-specific reads, copy to offline, CJC
        // mapping, poll address, save, UI refresh, error scan. An exception at any step skips the
        // rest and fails the operation, so nothing is saved after a failed read.
        var specificExecutor = new SpecificExecutor(DeviceModel, progressCallback, _deviceDtmType);
        specificExecutor.ReadSpecificCommands();

        // Synchronize the online dataset with the offline dataset.
        this.SynchronizeOfflineDataset(token);

        // Running after the synchronization means the derived virtual CJC value is not overwritten
        // by it.
        if(_deviceDtmType.Contains("Mpt"))
        {
          SynchronizeCJCParameter();
        }

        UpdatePollingAddress();

        // Save the current application state to file. This will also complete the atomic operation.
        this.DeviceModel.SaveOfflineDatasetWithTransaction();

        // Notify the user interface to update its content.
        OfflineDataUpdateMessage m = new OfflineDataUpdateMessage();
        DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(m);

        // Blocks the callback thread for 500 ms between sending the UI event and scanning for
        // errors.
        System.Threading.Thread.Sleep(500);
        DisplayParamsWithError();//should be after device model events execution

        // Reading is completed. The job is cleared before the operation completes, whether completion
        // succeeded or failed, so the next upload starts with no stale job and keeps its own.
        this._uploadCommunicationJob = null;
        uploadOperation.SetCompleted();
      }
      catch (Exception ex)
      {
        // The job is dropped on failure too, and the exception reaches the caller through the
        // operation.
        this._uploadCommunicationJob = null;
        uploadOperation.SetException(ex);
      }
    }

    /// <summary>
    /// Forwards a new ProgressInfo carrying the job's percentage and message. Progress is dropped
    /// when either the info or the callback is null.
    /// </summary>
    private void ReadDataJobProgress(Fdt.ProgressInfo progressinfo, object asyncState, Fdt.ProgressCallback progressCallback)
    {
      if (progressinfo != null && progressCallback != null)
      {
          Fdt.ProgressInfo updatedProgress = new Fdt.ProgressInfo(progressinfo.PercentComplete) { Message = progressinfo.Message };
        progressCallback(updatedProgress, asyncState);
      }
    }

    protected override void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, Fdt.ProgressCallback progressCallback)
    {
      if (operation == null)
      {
        throw new ArgumentNullException("operation");
      }

      // As in the upload, failures while preparing or starting the job are reported through the
      // operation.
      try
      {
        // Create new instance of CommunicationJob which will hold device communication tasks.
        this._downloadCommunicationJob = new MmSoftware.DtmManager.Communication.CommunicationJob(DeviceModel, DeviceModel.OnlineDataset.CreateWorkingCopy(), DtmOperationExecutionType.Asynchronous, C("DownloadParameters"));

        IParameterAccess onlineAccess = DeviceModel.OnlineDataset.ParameterAccess;
        IParameterAccess offlineAccess = DeviceModel.OfflineDataset.ParameterAccess;

        string devicetype = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name;
        _deviceDtmType = DeviceCasing.GetDtmElectrnicType(devicetype);

        // For Mpt types the offline CJC values are rewritten before the loop, so the write
        // requests below pick up the adjusted values.
        if (_deviceDtmType.Contains("Mpt"))
        {
          UpdateCJC();
        }

        foreach (IParameter onlineParameter in onlineAccess.AllParameters)
        {
          token.ThrowIfCancellationRequested();

          // Create write request for all editable parameters only.
          IValueProperties oParameter = onlineParameter as IValueProperties;
          // Matched by Id. Parameters missing from the offline dataset, lacking value access or
          // not editable offline get no write request.
          IValueProperties oflineParameter = offlineAccess.AllParameters.FirstOrDefault(p => p.Id==onlineParameter.Id) as IValueProperties;

          if (oParameter != null && oflineParameter != null && ((IBaseProperties)oflineParameter).IsEditable)
          {
            // The description captures the online parameter's current value before SetValue
            // replaces it. Created afterwards, the recorded original would equal the value being
            // written.
            ParameterDescription oldValue = CreateParameterDescription(onlineParameter);

            // Write the actual offline value to the device.
              oParameter.SetValue(oflineParameter.GetValue()); //Do not remove or move this line of code!!!!!! New value need to be set after old one is readed.
              this._downloadCommunicationJob.AddWriteRequest(new ParameterWriteRequest() { ParameterId = onlineParameter.Id, ParameterOriginalValue = oldValue });                       
          }
        }

        // Start sending the request asynchronously.
          this._downloadAsyncResult = this._downloadCommunicationJob.BeginExecute(asyncResult => this.WriteDataJobComplete(asyncResult, operation, token, progressCallback),
          (progressinfo, asyncState) => this.WriteDataJobProgress(progressinfo, asyncState, progressCallback),
          operation.AsyncState);
      }
      catch (Exception ex)
      {
        // Same cleanup as the upload path, so the cancel method ignores a job that never started.
        this._downloadAsyncResult = null;
        this._downloadCommunicationJob = null;
        operation.SetException(ex);
      }
    }

    /// <summary>
    /// Mirrors the upload cancel: the job is cancelled only while its async result is still set.
    /// </summary>
    public override void CancelWriteDataToDevice(IAsyncResult asyncResult)
    {
      base.CancelWriteDataToDevice(asyncResult);

      if (this._downloadCommunicationJob != null && this._downloadAsyncResult != null)
      {
          this._downloadCommunicationJob.CancelExecute(this._downloadAsyncResult);
      }
    }

    private void WriteDataJobComplete(IAsyncResult asyncResult, ManualDtmOperation writeDataOperation, DtmOperationCancellationToken token, Fdt.ProgressCallback progressCallback)
    {
      try
      {
        this._downloadAsyncResult = null;

        // Retrieve communication result.
          this._downloadCommunicationJob.EndExecute(asyncResult);

        // Download completion runs device-specific writes, refreshes the UI and logs errors.
        // Unlike upload, it neither synchronizes nor saves the offline dataset.
        var specificExecutor = new SpecificExecutor(DeviceModel, progressCallback, _deviceDtmType);
        specificExecutor.WriteSpecificCommands();

        OfflineDataUpdateMessage m = new OfflineDataUpdateMessage();
        DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(m);

        DisplayParamsWithError();//should be after device model events execution


        // Cleared before the operation completes, so a finished download leaves no job for
        // CancelWriteDataToDevice to act on and the next download keeps its own.
        this._downloadCommunicationJob = null;
        writeDataOperation.SetCompleted();
      }
      catch (Exception ex)
      {
        // Cleared on failure as well, before the exception is handed to the operation.
        this._downloadCommunicationJob = null;
        writeDataOperation.SetException(ex);
      }
    }

    /// <summary>
    /// Collects validation and error messages from every online parameter and logs them as one
    /// error entry. Validation lines are inserted at the front, so they come before all error
    /// lines, in reverse order of discovery.
    /// </summary>
    private void DisplayParamsWithError()
    {
      List<string> paramsWithAnError = new List<string>();

      foreach (var onlineParameter in DeviceModel.OnlineDataset.ParameterAccess.AllParameters)
      {
        string errorInfo;
        if (onlineParameter.HasProperty((ushort)PropertyNames.VALIDATE))
        {
          ResourceToken lastValidationMessage = onlineParameter.GetProperty<ResourceToken>((ushort)PropertyNames.VALIDATE);

          if (lastValidationMessage != null)
          {
            paramsWithAnError.Insert(0, "Validation: " + onlineParameter.Id + " - " + lastValidationMessage.ToString());
          }
        }

        if (onlineParameter.HasProperty((ushort)PropertyNames.ERROR_MSG))
        {
          var info = onlineParameter.GetPropertyType((ushort)PropertyNames.ERROR_MSG);
          errorInfo = onlineParameter.GetProperty<string>((ushort)PropertyNames.ERROR_MSG);
          if (errorInfo != "" && errorInfo != null)
          {
            // Error text is cut to 30 characters: a 45-character message keeps its first 30, while
            // a 12-character one stays whole.
            paramsWithAnError.Add("Error: " + onlineParameter.Id + " - " + errorInfo.Substring(0, Math.Min(30, errorInfo.Length)));
          }
        }
      }


      // The text starts with a line break and ends each entry with one, so two entries give CRLF,
      // first entry, CRLF, second entry, CRLF.
      string str = "\r\n";
      foreach (string s in paramsWithAnError)
      {
        str = str + s + "\r\n";
      }

      // Nothing is logged when no parameter reported a problem.
      if (paramsWithAnError.Count > 0)
      {
        DeviceModel.DtmComponent.Logger.LogError(this, new Exception("DownloadUploadParamErrors"),
          String.Format("An exception occured in reading/writing parameters:{0}", str));
      }
    }

    /// <summary>
    /// Same forwarding as ReadDataJobProgress, for the download job.
    /// </summary>
    private void WriteDataJobProgress(Fdt.ProgressInfo progressinfo, object asyncState, Fdt.ProgressCallback progressCallback)
    {
      if (progressinfo != null && progressCallback != null)
      {
        Fdt.ProgressInfo updatedProgress = new Fdt.ProgressInfo(progressinfo.PercentComplete) { Message = progressinfo.Message };
        progressCallback(updatedProgress, asyncState);
      }
    }

    // Reads device status from the device.
    protected override void ReadDeviceStatus(ManualDtmOperation<Fdt.Dtm.DeviceStatus> operation, Fdt.ProgressCallback progressCallback)
    {
      // The operation always succeeds with a NoFlag status, and no device communication takes
      // place.
      if (operation == null)
      {
        throw new ArgumentNullException("operation");
      }

      // This function is not supported by this DTM.
      operation.SetResult(new Fdt.Dtm.DeviceStatus(Fdt.Dtm.StatusFlag.NoFlag));
    }

    // Returns the supported transfers by the DTM.
    protected override Fdt.Dtm.SupportedTransfer GetSupportedTransfers()
    {
      return Fdt.Dtm.SupportedTransfer.Mixed;
    }

    /// <summary>
    /// backup online-dataset into dtm snapshot
    /// </summary>
    private void SynchronizeOfflineDataset(DtmOperationCancellationToken token)
    {
      // Copies each online value into the offline parameter with the same Id. Sources must offer
      // base, value and online properties, and destinations base and value properties. Parameters
      // failing these checks, and Ids missing offline, are skipped without a log entry.
      foreach (IParameter sourceParameter in DeviceModel.OnlineDataset.ParameterAccess.AllParameters)
      {
        token.ThrowIfCancellationRequested();

        // All values in offline dataset will be overwritten by the values in online dataset.
        if (sourceParameter is IBaseProperties && sourceParameter is IValueProperties && sourceParameter is IOnlineProperties)
        {
          IParameter destinationParameter = DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == sourceParameter.Id);

          if (destinationParameter is IBaseProperties && destinationParameter is IValueProperties)
          {
            // Invalid or insecure values are logged and skipped, so the offline parameter keeps
            // its earlier value.
            if (!((IBaseProperties)sourceParameter).IsValid || ((IOnlineProperties)sourceParameter).IsInsecure)
            {
              DeviceModel.DtmComponent.Logger.LogError(this, string.Format("Failed to synchronize OnlineDataset and OfflineDataset, " + "parameter {0} in OnlineDataset is invalid or insecure.", sourceParameter.Id));
            }
            else
            {
              ((IValueProperties)destinationParameter).SetValue(((IValueProperties)sourceParameter).GetValue());
            }
          }
        }
      }
    }

    // The synchronizez wheter the Online the CJC parameter are it will be used if we have CJC Mupltiple.
    public  void SynchronizeCJCParameter()
    {
      // Derives the offline virtual CJC value from three online values. For input range 0 or 1,
      // CJC type 0, 1, 2 or 3 maps to 0, 1, 2 or 6; when sensor connection is 3 or 4 it maps to 3,
      // 4, 5 or 7 instead. Example: type 2 with connection 3 gives 5. Any other input range, or a
      // type outside 0 to 3, gives 0.
      EnumerationOnlineParameter cJCTypes   = DeviceModel.OnlineDataset.ParameterAccess.AllParameters.FirstOrDefault (p => p.Id == MptSpecific.Dtm.ParameterIds.CJCTypesId) as EnumerationOnlineParameter;
      EnumerationOfflineParameter cJCTypesVirtual = DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.CJCTypesVirtualId) as EnumerationOfflineParameter;

      EnumerationOnlineParameter sensorConnections = DeviceModel.OnlineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.SensorConnectionsId) as EnumerationOnlineParameter;
      bool isTwoWireConnection = sensorConnections.Value == 3 || sensorConnections.Value == 4 ? true : false;

      EnumerationOnlineParameter inputRanges = DeviceModel.OnlineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.InputRangesId) as EnumerationOnlineParameter;
      bool isInputRangeTemperature = inputRanges.Value == 0 || inputRanges.Value == 1 ? true : false;

      int indexValue = 0;
      if (isInputRangeTemperature)
      {
        switch (cJCTypes.Value)
        {
          case 0:
            indexValue = isTwoWireConnection ? 3 : 0;
            break;
          case 1:
            indexValue = isTwoWireConnection ? 4 : 1;
            break;
          case 2:
            indexValue = isTwoWireConnection ? 5 : 2;
            break;
          case 3:
            indexValue = isTwoWireConnection ? 7 : 6;
            break;
        }
      }
      cJCTypesVirtual.Value = indexValue;
    }

    /// <summary>
    /// Reverses SynchronizeCJCParameter on the offline dataset before a download, reading the input
    /// range from the online dataset.
    /// </summary>
    private void UpdateCJC()
    {
      EnumerationOfflineParameter cJCTypes = DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.CJCTypesId) as EnumerationOfflineParameter;
      EnumerationOfflineParameter cJCTypesVirtual = DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.CJCTypesVirtualId) as EnumerationOfflineParameter;

      EnumerationOfflineParameter sensorConnections = DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(p => p.Id == MptSpecific.Dtm.ParameterIds.SensorConnectionsId) as EnumerationOfflineParameter;
      bool isTwoWireConnection = sensorConnections.Value == 3 || sensorConnections.Value == 4 ? true : false;

      // Virtual values 3, 4, 5 and 7 are the ones SynchronizeCJCParameter produces for sensor
      // connection 3 or 4.
      bool isInternal = cJCTypesVirtual.Value == 3 || cJCTypesVirtual.Value == 4 || cJCTypesVirtual.Value == 5 || cJCTypesVirtual.Value == 7 ? true : false;

      EnumerationOnlineParameter inputRanges = DeviceModel.OnlineDataset.ParameterAccess.AllParameters.FirstOrDefault (p => p.Id == MptSpecific.Dtm.ParameterIds.InputRangesId) as EnumerationOnlineParameter;
      bool isInputRangeTemperature = inputRanges.Value == 0 || inputRanges.Value == 1 ? true : false;

      // Outside input ranges 0 and 1, none of the three offline values is changed.
      if (isInputRangeTemperature)
      {
        int indexValue = 0;
        if (isInternal)
        {
          // A sensor connection other than 3 or 4 is forced to 4, so it agrees with the chosen
          // virtual value.
          if (!isTwoWireConnection)
          {    
            sensorConnections.Value = 4;
          }
          // Maps 3, 4, 5 and 7 back to 0, 1, 2 and 3; for example, virtual 7 gives type 3.
          switch (cJCTypesVirtual.Value)
          {
            case 3:
              indexValue = 0;
              break;
            case 4:
              indexValue = 1;
              break;
            case 5:
              indexValue = 2;
              break;
            case 7:
              indexValue = 3;
              break;
          }
          cJCTypes.Value = indexValue;
        }
        else
        {
          // Virtual 6 maps back to 3 and other values are copied unchanged; sensor connection is
          // then set to 0. Example: virtual 1 gives type 1 and connection 0.
          cJCTypes.Value = cJCTypesVirtual.Value == 6 ? 3 : cJCTypesVirtual.Value;
          sensorConnections.SetValue(0);
        }
      }
    }

    /// <summary>
    /// Builds the original-value record attached to each write request: Id, value text, translated
    /// unit and translated label. Each part stays "?" when the parameter lacks the matching
    /// interface. The value also shows "?" when the online parameter is marked insecure.
    /// </summary>
    private ParameterDescription CreateParameterDescription(IParameter parameter)
    {
      string parameterId = parameter.Id;
      string currentValue = "?";
      string currentUnit = "?";
      string currentName = "?";

      // Get name and unit from IParameter.
      IBaseProperties parameterBaseProperties = parameter as IBaseProperties;
      if (parameterBaseProperties != null)
      {
        currentUnit = DeviceModel.ResourceProvider.TranslateToken(parameterBaseProperties.Unit);
        currentName = DeviceModel.ResourceProvider.TranslateToken(parameterBaseProperties.Label);
      }

      // Get value from IParameter.
      IOnlineProperties parameterOnlineProperties = parameter as IOnlineProperties;
      if (parameterOnlineProperties != null && parameterOnlineProperties.IsInsecure)
      {
        currentValue = "?";
      }
      else
      {
        IValueProperties parameterValueProperties = parameter as IValueProperties;
        if (parameterValueProperties != null)
        {
          currentValue = parameterValueProperties.GetValue().ToString();
        }
      }

      ParameterDescription description = new ParameterDescription(parameterId, currentValue, currentUnit) { Descriptor = currentName };
      return description;
    }
  }
}
