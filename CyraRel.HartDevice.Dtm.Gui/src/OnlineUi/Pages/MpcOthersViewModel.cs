/*
 * View model for an online device page whose extra parameter controls are built lazily rather than
 * up front. Each GetControlDataResponse reaching ProcessMessage calls AddAdditionalParams, which
 * reads the device revision once it is known. Only if IsHart7 is true does it add the controls,
 * publish them through the properties and show the group. The class then refreshes every control
 * from the cache. While the page is loaded, a one-shot timer requests a device read of the
 * controls marked Refreshing, and each completed read re-arms it. The shared _pageLoaded flag is
 * guarded by locking the timer object, so unloading stops the re-arming.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.MpcSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using System.Threading;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
  /// <summary>
  /// The base CreateControlData hook stays empty, because the controls depend on the device
  /// revision, which is only available after a control data response.
  /// </summary>
  public class MpcOthersViewModel : PageViewModel
  {
    /// <summary>
    /// One-shot timer driving the cyclic device reads; the same object is the lock for _pageLoaded.
    /// </summary>
    private readonly Timer _cyclicReadTimer;
    private ComboBoxControlViewModel _primaryVariableClassification;
    private ComboBoxControlViewModel _secondaryVariableClassification;
    /// <summary>
    /// Stays false while the revision is null, so a later GetControlDataResponse retries; once
    /// true, AddAdditionalParams never adds controls a second time.
    /// </summary>
    private bool isParamVersionDone;
    /// <summary>
    /// Written and read only inside lock (_cyclicReadTimer); the read handler checks it before
    /// re-arming the timer.
    /// </summary>
    private bool _pageLoaded;
    private ComboBoxControlViewModel _tertiaryVariableClassification;
    private ComboBoxControlViewModel _quaternaryVariableClassification;
    private TextBoxControlViewModel _deviceLongTag32;
    private ComboBoxControlViewModel _primaryVariableAssignments;
    private ComboBoxControlViewModel _secondaryVariableAssignments;
    private ComboBoxControlViewModel _tertiaryVariableAssignments;
    private ComboBoxControlViewModel _quaternaryVariableAssignments;
    private ComboBoxControlViewModel _deviceVariableCode;
    private TextBoxControlViewModel _deviceVariableTransducerSerialNumber;
    private ComboBoxControlViewModel _deviceVariableLimitsMinimumSpanUnitsCode;
    private TextBoxControlViewModel _deviceVariableUpperTransducerLimit;
    private TextBoxControlViewModel _deviceVariableLowerTransducerLimit;
    private TextBoxControlViewModel _deviceVariablDampingValue;
    private TextBoxControlViewModel _deviceVariableMinimumSpan;
    private ComboBoxControlViewModel _deviceVariableClassification;
    private ComboBoxControlViewModel _deviceVariableFamily;
    private TextBoxControlViewModel _acquisitionPeriod;
    /// <summary>
    /// Delay in milliseconds before each cyclic read; every Change call passes -1 as the period, so
    /// each arming fires exactly once.
    /// </summary>
    private int _timerTick = 2000;
    private TextBoxControlViewModel _deviceVariableProperties;
    /// <summary>
    /// Collapsed by default so the group stays hidden on devices that never get the extra controls.
    /// </summary>
    private Visibility _group1Visibility = Visibility.Collapsed;

    public MpcOthersViewModel()
    {
      // With only a callback, System.Threading.Timer starts with infinite due time and period, so
      // nothing fires until PageControlLoaded calls Change.
      this._cyclicReadTimer = new Timer(new TimerCallback(this.CyclicTimerTick));
      this._pageLoaded = false;
    }

    protected override void CreateControlData() { }

    /// <summary>
    /// Runs on every GetControlDataResponse but does its work at most once. Any exception thrown
    /// here is caught and logged by ProcessMessage.
    /// </summary>
    private void AddAdditionalParams()
    {
      if (isParamVersionDone)
        return;
      // Hidden first, so the group is shown only when the HART 7 branch below completes.
      Group1Visibility = Visibility.Collapsed;
      HartRevision hartRevision = (DtmUiViewModel as OnlineParameterUiViewModel).DeviceHartRevision;
      // A null revision leaves isParamVersionDone false and skips the cache refresh, deferring
      // everything to the next response.
      if (hartRevision != null)
      {
        if (hartRevision.IsHart7())
        {
          // Each control is added and then looked up by the same id, so the property holds the
          // instance stored in ControlData. The property setter also raises change notification
          // for it.
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.PrimaryVariableClassificationId));
          PrimaryVariableClassification = GetControlById<ComboBoxControlViewModel>(ParameterIds.PrimaryVariableClassificationId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SecondaryVariableClassificationId));
          SecondaryVariableClassification = GetControlById<ComboBoxControlViewModel>(ParameterIds.SecondaryVariableClassificationId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.TertiaryVariableClassificationId));
          TertiaryVariableClassification = GetControlById<ComboBoxControlViewModel>(ParameterIds.TertiaryVariableClassificationId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.QuaternaryVariableClassificationId));
          QuaternaryVariableClassification = GetControlById<ComboBoxControlViewModel>(ParameterIds.QuaternaryVariableClassificationId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceLongTag32Id,TextBoxType.AsciiString32));
          DeviceLongTag32 = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceLongTag32Id);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.PrimaryVariableAssignmentsId));
          PrimaryVariableAssignments = GetControlById<ComboBoxControlViewModel>(ParameterIds.PrimaryVariableAssignmentsId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SecondaryVariableAssignmentsId));
          SecondaryVariableAssignments = GetControlById<ComboBoxControlViewModel>(ParameterIds.SecondaryVariableAssignmentsId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.TertiaryVariableAssignmentsId));
          TertiaryVariableAssignments = GetControlById<ComboBoxControlViewModel>(ParameterIds.TertiaryVariableAssignmentsId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.QuaternaryVariableAssignmentsId));
          QuaternaryVariableAssignments = GetControlById<ComboBoxControlViewModel>(ParameterIds.QuaternaryVariableAssignmentsId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DeviceVariableCodeId));
          DeviceVariableCode = GetControlById<ComboBoxControlViewModel>(ParameterIds.DeviceVariableCodeId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariableTransducerSerialNumberId,TextBoxType.UnsignedInteger));
          DeviceVariableTransducerSerialNumber = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariableTransducerSerialNumberId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DeviceVariableLimitsMinimumSpanUnitsCodeId));
          DeviceVariableLimitsMinimumSpanUnitsCode = GetControlById<ComboBoxControlViewModel>(ParameterIds.DeviceVariableLimitsMinimumSpanUnitsCodeId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariableUpperTransducerLimitId,TextBoxType.Float));
          DeviceVariableUpperTransducerLimit = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariableUpperTransducerLimitId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariableLowerTransducerLimitId,TextBoxType.Float));
          DeviceVariableLowerTransducerLimit = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariableLowerTransducerLimitId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariablDampingValueId,TextBoxType.Float));
          DeviceVariablDampingValue = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariablDampingValueId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariableMinimumSpanId,TextBoxType.Float));
          DeviceVariableMinimumSpan = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariableMinimumSpanId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DeviceVariableClassificationId));
          DeviceVariableClassification = GetControlById<ComboBoxControlViewModel>(ParameterIds.DeviceVariableClassificationId);
          ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DeviceVariableFamilyId));
          DeviceVariableFamily = GetControlById<ComboBoxControlViewModel>(ParameterIds.DeviceVariableFamilyId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.AcquisitionPeriodId,TextBoxType.DateTime));
          AcquisitionPeriod = GetControlById<TextBoxControlViewModel>(ParameterIds.AcquisitionPeriodId);
          ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceVariablePropertiesId,TextBoxType.Float));
          DeviceVariableProperties = GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceVariablePropertiesId);
          // Made visible only after every control and property above has been assigned.
          Group1Visibility = Visibility.Visible;
        }
        // Set for any non-null revision, so a device that is not HART 7 is never checked again and
        // the group stays collapsed.
        isParamVersionDone = true;
        // Fills the newly added controls, and the existing ones, from cached values without a
        // device round trip.
        this.RefreshControlData(DataSource.Cache);
      }
    }

    /// <summary>
    /// Subscribes the HandleDtmSpecificEvent override to DTM-specific events, which drives the
    /// cache refresh on offline data updates.
    /// </summary>
    protected override void CustomInitialize()
    {
      this.RefreshPageSummaryState();
      this.GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
    }

    public override void PageControlLoaded()
    {
      base.PageControlLoaded();
      // Shows cached values immediately, before the first device read, which starts _timerTick
      // milliseconds later.
      this.RefreshControlData(DataSource.Cache);
      // The flag and the arming change together under the lock, so a read handler on another
      // thread cannot see a loaded page with an unarmed timer, or the reverse.
      lock (this._cyclicReadTimer)
      {
        this._pageLoaded = true;
        this._cyclicReadTimer.Change(this._timerTick, -1);
      }
    }

    /// <summary>
    /// Clears the flag and cancels an armed tick; CyclicReadMessageHandler then sees _pageLoaded
    /// false and does not re-arm.
    /// </summary>
    public override void PageControlUnloaded()
    {
      base.PageControlUnloaded();
      lock (this._cyclicReadTimer)
      {
        this._pageLoaded = false;
        this._cyclicReadTimer.Change(-1, -1);
      }
    }

    /// <summary>
    /// Runs on a thread-pool thread. Only ParameterControlViewModel instances with Refreshing true
    /// are read from the device. If RefreshControlData throws, the handler is never called, so the
    /// exception is logged and the timer is re-armed here while the page is loaded.
    /// </summary>
    private void CyclicTimerTick(object state)
    {
      try
      {
        this.RefreshControlData(DataSource.Device, CancellableUiRequest.Device, (Predicate<ControlViewModel>)(model =>
        {
          if (model is ParameterControlViewModel)
            return ((ParameterControlViewModel)model).Refreshing;
          return false;
        }), new Action<IEnumerable<DtmResponseMessage>>(this.CyclicReadMessageHandler));
      }
      catch (Exception ex)
      {
        this.LogException("CyclicTimerTick", ex);
        lock (this._cyclicReadTimer)
        {
          if (this._pageLoaded)
            this._cyclicReadTimer.Change(this._timerTick, -1);
        }
      }
    }

    /// <summary>
    /// Completion callback of a cyclic read. Re-arming here, after the read, keeps reads from overlapping and
    /// measures the 2000 ms from the end of a read. For example, a read that takes 500 ms makes
    /// reads start about 2.5 s apart.
    /// </summary>
    private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
    {
      this.DefaultMessageHandler(responseMessages);
      lock (this._cyclicReadTimer)
      {
        // After unloading, the last pending read ends here without arming another.
        if (!this._pageLoaded)
          return;
        this._cyclicReadTimer.Change(this._timerTick, -1);
      }
    }

    /// <summary>
    /// The control properties below stay null until AddAdditionalParams runs on a HART 7 device.
    /// SetProperty stores the value and raises change notification under the given name.
    /// </summary>
    public ComboBoxControlViewModel PrimaryVariableClassification
    {
      get { return this._primaryVariableClassification; }
      set { this.SetProperty(ref this._primaryVariableClassification, value, "PrimaryVariableClassification"); }
    }

    public ComboBoxControlViewModel SecondaryVariableClassification
    {
      get { return this._secondaryVariableClassification; }
      set { this.SetProperty(ref this._secondaryVariableClassification, value, "SecondaryVariableClassification"); }
    }

    public ComboBoxControlViewModel TertiaryVariableClassification
    {
      get { return this._tertiaryVariableClassification; }
      set { this.SetProperty(ref this._tertiaryVariableClassification, value, "TertiaryVariableClassification"); }
    }

    public ComboBoxControlViewModel QuaternaryVariableClassification
    {
      get { return this._quaternaryVariableClassification; }
      set { this.SetProperty(ref this._quaternaryVariableClassification, value, "QuaternaryVariableClassification"); }
    }

    /// <summary>
    /// Collapsed until AddAdditionalParams has created the HART 7 controls, and Visible after that.
    /// </summary>
    public Visibility Group1Visibility
    {
      get { return this._group1Visibility; }
      set { this.SetProperty(ref this._group1Visibility, value, "Group1Visibility"); }
    }

    public TextBoxControlViewModel DeviceLongTag32
    {
      get { return this._deviceLongTag32; }
      set { this.SetProperty(ref this._deviceLongTag32, value, "DeviceLongTag32"); }
    }

    public ComboBoxControlViewModel PrimaryVariableAssignments
    {
      get { return this._primaryVariableAssignments; }
      set { this.SetProperty(ref this._primaryVariableAssignments, value, "PrimaryVariableAssignments"); }
    }

    public ComboBoxControlViewModel SecondaryVariableAssignments
    {
      get { return this._secondaryVariableAssignments; }
      set { this.SetProperty(ref this._secondaryVariableAssignments, value, "SecondaryVariableAssignments"); }
    }

    public ComboBoxControlViewModel TertiaryVariableAssignments
    {
      get { return this._tertiaryVariableAssignments; }
      set { this.SetProperty(ref this._tertiaryVariableAssignments, value, "TertiaryVariableAssignments"); }
    }

    public ComboBoxControlViewModel QuaternaryVariableAssignments
    {
      get { return this._quaternaryVariableAssignments; }
      set { this.SetProperty(ref this._quaternaryVariableAssignments, value, "QuaternaryVariableAssignments"); }
    }

    public ComboBoxControlViewModel DeviceVariableCode
    {
      get { return this._deviceVariableCode; }
      set { this.SetProperty(ref this._deviceVariableCode, value, "DeviceVariableCode"); }
    }

    public TextBoxControlViewModel DeviceVariableTransducerSerialNumber
    {
      get { return this._deviceVariableTransducerSerialNumber; }
      set { this.SetProperty(ref this._deviceVariableTransducerSerialNumber, value, "DeviceVariableTransducerSerialNumber"); }
    }

    public ComboBoxControlViewModel DeviceVariableLimitsMinimumSpanUnitsCode
    {
      get { return this._deviceVariableLimitsMinimumSpanUnitsCode; }
      set { this.SetProperty(ref this._deviceVariableLimitsMinimumSpanUnitsCode, value, "DeviceVariableLimitsMinimumSpanUnitsCode"); }
    }

    public TextBoxControlViewModel DeviceVariableUpperTransducerLimit
    {
      get { return this._deviceVariableUpperTransducerLimit; }
      set { this.SetProperty(ref this._deviceVariableUpperTransducerLimit, value, "DeviceVariableUpperTransducerLimit"); }
    }

    public TextBoxControlViewModel DeviceVariableLowerTransducerLimit
    {
      get { return this._deviceVariableLowerTransducerLimit; }
      set { this.SetProperty(ref this._deviceVariableLowerTransducerLimit, value, "DeviceVariableLowerTransducerLimit"); }
    }

    public TextBoxControlViewModel DeviceVariablDampingValue
    {
      get { return this._deviceVariablDampingValue; }
      set { this.SetProperty(ref this._deviceVariablDampingValue, value, "DeviceVariablDampingValue"); }
    }

    public TextBoxControlViewModel DeviceVariableMinimumSpan
    {
      get { return this._deviceVariableMinimumSpan; }
      set { this.SetProperty(ref this._deviceVariableMinimumSpan, value, "DeviceVariableMinimumSpan"); }
    }

    public ComboBoxControlViewModel DeviceVariableClassification
    {
      get { return this._deviceVariableClassification; }
      set { this.SetProperty(ref this._deviceVariableClassification, value, "DeviceVariableClassification"); }
    }

    public ComboBoxControlViewModel DeviceVariableFamily
    {
      get { return this._deviceVariableFamily; }
      set { this.SetProperty(ref this._deviceVariableFamily, value, "DeviceVariableFamily"); }
    }

    public TextBoxControlViewModel AcquisitionPeriod
    {
      get { return this._acquisitionPeriod; }
      set { this.SetProperty(ref this._acquisitionPeriod, value, "AcquisitionPeriod"); }
    }

    public TextBoxControlViewModel DeviceVariableProperties
    {
      get { return this._deviceVariableProperties; }
      set { this.SetProperty(ref this._deviceVariableProperties, value, "DeviceVariableProperties"); }
    }

    /// <summary>
    /// Base processing runs first, so the control data from the response is handled before extra
    /// controls are added.
    /// </summary>
    protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
    {
      base.ProcessMessage(dtmResponseMessage);
      // Only control data responses can trigger adding controls, because only then is the device
      // revision expected to be available.
      if (dtmResponseMessage is GetControlDataResponse)
      {
        try
        {
          AddAdditionalParams();
        }
        catch (Exception ex)
        {
          this.LogException("ProcessMessages", ex);
        }
      }
    }

    /// <summary>
    /// Runs after the base handling for each event batch.
    /// </summary>
    protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
    {
      base.HandleDtmSpecificEvent(eventMessages);
      foreach (DtmEventMessage dtmMessage in eventMessages)
      {
        // Each OfflineDataUpdateMessage triggers its own cache refresh, so two such messages in
        // one batch refresh twice. Other event types are ignored here.
        if (dtmMessage is OfflineDataUpdateMessage)
          this.RefreshControlData(DataSource.Cache);
      }
    }
  }
}
