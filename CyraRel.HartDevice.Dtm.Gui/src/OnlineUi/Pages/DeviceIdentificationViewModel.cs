/*
 * Shows a connected device's identification parameters as bindable controls and, once the control
 * data has been fetched, adds controls that depend on the device's HART revision.
 * CreateControlData builds the five base controls. Every GetControlDataResponse handled in
 * ProcessMessage calls AddAdditionalParams. On its first run with a known revision, that method
 * adds the HART 7 fields and, for switchable devices, a mode selector, then re-reads all values
 * from the device. A one-time flag stops the controls from being added again. The two group
 * visibilities tell the view which extra sections to show. Changing the mode selector raises a
 * warning popup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CyraRel.HartUniversal.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{

	public class DeviceIdentificationViewModel : PageViewModel
	{
        /// <summary>
        /// Set only after a non-null revision has been handled. While the revision is still null
        /// this stays false, so every later GetControlDataResponse tries again.
        /// </summary>
        private bool isParamVersionDone = false;
        
		/// <summary>
		/// Shows the HART 7 field group. Both groups start collapsed so nothing appears before the
		/// revision is known.
		/// </summary>
		private Visibility _group1Visibility = Visibility.Collapsed;

		/// <summary>
		/// Shows the switch-mode selector group.
		/// </summary>
		private Visibility _group2Visibility = Visibility.Collapsed;

		private TextBoxControlViewModel _deviceProfile;

		private ComboBoxControlViewModel _hartSwitchMode;

		private TextBoxControlViewModel _minNumberOfPreambles;

		private TextBoxControlViewModel _maxNumberOfVariables;

		private TextBoxControlViewModel _configurationChangedCounter;

		private TextBoxControlViewModel _extendedDeviceStatus;

		private TextBoxControlViewModel _manufacturerIdentificationCodeZero;

		private TextBoxControlViewModel _privateLabelDistributorCodeZero;

		/// <summary>
		/// These five controls are always present whatever the revision. The getters below look
		/// them up by the same ids, so the ids must match.
		/// </summary>
		protected override void CreateControlData()
		{
			base.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ManufacturerIdentificationCodeId));
			base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.ManufacturerDeviceTypeCodeId, TextBoxType.HexIntValue));
			base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceIdNumberId, TextBoxType.HexIntValue));
            base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrivateLabelDistributorCodeId, TextBoxType.HexIntValue));
			base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.FinalAssemblyNumberId, TextBoxType.HexIntValue));
		}

		protected override void CustomInitialize()
		{
			RefreshPageSummaryState();
		}

        /// <summary>
        /// Exceptions thrown here, including from the cast below, reach ProcessMessage, which logs
        /// them.
        /// </summary>
        private void AddAdditionalParams()
        {
            if (!isParamVersionDone)
            {
                Group1Visibility = Visibility.Collapsed;
                Group2Visibility = Visibility.Collapsed;

                // The revision can be null before identification has been read; in that case
                // nothing is added and the method runs again on the next response.
                var revision = (base.DtmUiViewModel as OnlineParameterUiViewModel).DeviceHartRevision;

                if (revision != null)
                {
                    // available in HART 7 only
                    if (revision.IsHart7())
                    {
                        // Each control is added to ControlData and then read back by id into its
                        // property, so that SetProperty raises a change notification and the
                        // view's bindings pick up a control that did not exist at first binding.
                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.MinNumberOfPreamblesId, TextBoxType.HexIntValue));
                        MinNumberOfPreambles = base.GetControlById<TextBoxControlViewModel>(ParameterIds.MinNumberOfPreamblesId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.MaxNumberOfVariablesId, TextBoxType.HexIntValue));
                        MaxNumberOfVariables = base.GetControlById<TextBoxControlViewModel>(ParameterIds.MaxNumberOfVariablesId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.ConfigurationChangedCounterId, TextBoxType.HexIntValue));
                        ConfigurationChangedCounter = base.GetControlById<TextBoxControlViewModel>(ParameterIds.ConfigurationChangedCounterId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.ExtendedDeviceStatusId, TextBoxType.HexIntValue));
                        ExtendedDeviceStatus = base.GetControlById<TextBoxControlViewModel>(ParameterIds.ExtendedDeviceStatusId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.ManufacturerIdentificationCodeZeroId, TextBoxType.HexIntValue));
                        ManufacturerIdentificationCodeZero = base.GetControlById<TextBoxControlViewModel>(ParameterIds.ManufacturerIdentificationCodeZeroId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrivateLabelDistributorCodeZeroId, TextBoxType.HexIntValue));
                        PrivateLabelDistributorCodeZero = base.GetControlById<TextBoxControlViewModel>(ParameterIds.PrivateLabelDistributorCodeZeroId);

                        base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceProfileId, TextBoxType.HexIntValue));
                        DeviceProfile = base.GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceProfileId);

                        // Becomes visible only after all seven HART 7 controls exist.
                        Group1Visibility = Visibility.Visible;
                    }

                    // available in switchable HART 7 only
                    if (revision.IsSwitchableHart7())
                    {
                        // This check is separate from the IsHart7 check, so a device can show both
                        // groups, one group, or neither.
                        base.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.HartSwitchModeId));
                        HartSwitchMode = base.GetControlById<ComboBoxControlViewModel>(ParameterIds.HartSwitchModeId);

                        // The one-time flag keeps this block from running twice, so the handler is
                        // attached only once.
                        HartSwitchMode.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HartSwitchMode_PropertyChanged);

                        Group2Visibility = Visibility.Visible;
                    }

                    // The flag is set before the refresh, so any further GetControlDataResponse,
                    // including one this refresh may cause, finds it set and adds nothing.
                    isParamVersionDone = true;
                    // Reads values from the device for all controls, including the ones just
                    // added.
                    base.RefreshControlData(DataSource.Device);
                }
            }
        }

        private void HartSwitchMode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {                 
            // Reacts only when the selection changes and the control reports Modified. Other
            // property notifications are ignored. The popup gets an empty parameter list.
            if (e.PropertyName == "SelectedValue" && this.HartSwitchMode.Modified)
                (base.DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("HartSwitchWarning", new List<string>());
        }

        /// <summary>
        /// Re-reads from the device every time the page is shown, not only the first time.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Device);
        }	

		/// <summary>
		/// Looks the control up on every access instead of caching it.
		/// </summary>
		public ComboBoxControlViewModel ManufacturerIdentificationCode
		{
			get
			{
				return base.GetControlById<ComboBoxControlViewModel>(ParameterIds.ManufacturerIdentificationCodeId);
			}
		}

		public TextBoxControlViewModel ManufacturerDeviceTypeCode
		{
			get
			{
				return base.GetControlById<TextBoxControlViewModel>(ParameterIds.ManufacturerDeviceTypeCodeId);
			}
		}

		public TextBoxControlViewModel DeviceIdNumber
		{
			get
			{
				return base.GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceIdNumberId);
			}
		}

		public TextBoxControlViewModel PrivateLabelDistributorCode
		{
			get
			{
				return base.GetControlById<TextBoxControlViewModel>(ParameterIds.PrivateLabelDistributorCodeId);
			}
		}

		public TextBoxControlViewModel FinalAssemblyNumber
		{
			get
			{
				return base.GetControlById<TextBoxControlViewModel>(ParameterIds.FinalAssemblyNumberId);
			}
		}

		/// <summary>
		/// This property and the six after it stay null until AddAdditionalParams assigns them, and
		/// only on devices of the matching revision.
		/// </summary>
		public ComboBoxControlViewModel HartSwitchMode
		{
			get
			{
				return this._hartSwitchMode;
			}
			set
			{
				base.SetProperty<ComboBoxControlViewModel>(ref this._hartSwitchMode, value, "HartSwitchMode");
			}
		}

		public TextBoxControlViewModel MinNumberOfPreambles
		{
			get
			{
				return this._minNumberOfPreambles;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._minNumberOfPreambles, value, "MinNumberOfPreambles");
			}
		}

		public TextBoxControlViewModel MaxNumberOfVariables
		{
			get
			{
				return this._maxNumberOfVariables;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._maxNumberOfVariables, value, "MaxNumberOfVariables");
			}
		}

		public TextBoxControlViewModel ConfigurationChangedCounter
		{
			get
			{
				return this._configurationChangedCounter;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._configurationChangedCounter, value, "ConfigurationChangedCounter");
			}
		}

		public TextBoxControlViewModel ExtendedDeviceStatus
		{
			get
			{
				return this._extendedDeviceStatus;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._extendedDeviceStatus, value, "ExtendedDeviceStatus");
			}
		}

		public TextBoxControlViewModel ManufacturerIdentificationCodeZero
		{
			get
			{
				return this._manufacturerIdentificationCodeZero;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._manufacturerIdentificationCodeZero, value, "ManufacturerIdentificationCodeZero");
			}
		}

		public TextBoxControlViewModel PrivateLabelDistributorCodeZero
		{
			get
			{
				return this._privateLabelDistributorCodeZero;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._privateLabelDistributorCodeZero, value, "PrivateLabelDistributorCodeZero");
			}
		}

		public TextBoxControlViewModel DeviceProfile
		{
			get
			{
				return this._deviceProfile;
			}
			set
			{
				base.SetProperty<TextBoxControlViewModel>(ref this._deviceProfile, value, "DeviceProfile");
			}
		}

		/// <summary>
		/// Set to Visible only after the HART 7 controls have been added.
		/// </summary>
		public Visibility Group1Visibility
		{
			get
			{
				return this._group1Visibility;
			}
			set
			{
				base.SetProperty<Visibility>(ref this._group1Visibility, value, "Group1Visibility");
			}
		}

		public Visibility Group2Visibility
		{
			get
			{
				return this._group2Visibility;
			}
			set
			{
				base.SetProperty<Visibility>(ref this._group2Visibility, value, "Group2Visibility");
			}
		}

		/// <summary>
		/// Refreshes from the device once for each OfflineDataUpdateMessage in the batch, so two
		/// such messages cause two reads.
		/// </summary>
		protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
		{
			base.HandleDtmSpecificEvent(eventMessages);
			foreach (DtmEventMessage item in eventMessages)
			{
				if (item is OfflineDataUpdateMessage)
				{
					RefreshControlData(DataSource.Device);
				}
			}
		}

		/// <summary>
		/// The base class processes the message first. Only a GetControlDataResponse triggers the
		/// revision-dependent extension, and its exceptions are logged rather than rethrown.
		/// </summary>
		protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
		{
			base.ProcessMessage(dtmResponseMessage);
			if (dtmResponseMessage is GetControlDataResponse)
			{
				try
				{
                    AddAdditionalParams();
				}
				catch (Exception e)
				{
					LogException("ProcessMessages", e);
				}
			}
		}
	}
}
