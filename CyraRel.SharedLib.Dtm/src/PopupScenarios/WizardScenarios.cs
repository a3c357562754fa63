/*
 * Gives wizard scenarios their link to the popup. It gathers the scenario types, moves between
 * slides through the shared ScenarioBuilder, sends device request messages, reads the popup's two
 * online parameters, and validates typed numbers and security codes. ScenarioBuilder creates it
 * and hands it to the scenario it builds, so navigation and the view model are shared.
 * Construction also refreshes the popup's control data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using System.Text.RegularExpressions;
using System.Windows.Data;
using CyraRel.SharedLib.Dtm.Gui.Converter;

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class WizardScenarios
    {
        ScenarioBuilder _scenarioBuilder { get; set; }
        public List<Type> ScenariosCollection { get; set; } = new List<Type>();
        public Gui.Controls.WizardPopupViewModel WizardPopupViewModel { get; set; }

        public WizardScenarios(ScenarioBuilder scenarioBuilder, Gui.Controls.WizardPopupViewModel wizardPopupViewModel)
        {
            WizardPopupViewModel = wizardPopupViewModel;
            _scenarioBuilder = scenarioBuilder;
            InitializeScenarios();
            RefreshData();
        }

        void InitializeScenarios()
        {
            // Scenarios are searched only in the assembly that defines the popup's DtmUiViewModel
            // type. IsSubclassOf excludes WizardScenarioModel itself and includes indirect
            // subclasses.
            foreach (var type in Assembly.GetAssembly(WizardPopupViewModel.DtmUiViewModel.GetType()).GetTypes()
                     .Where(t => t.IsSubclassOf(typeof(WizardScenarioModel))))
            {
                ScenariosCollection.Add(type);
            }
        }

        /// <summary>
        /// The argument is ignored. The index is raised before LoadSlide reads it, so Next must
        /// only be offered where a following slide exists.
        /// </summary>
        public void GoToNext(object arg)
        {
            _scenarioBuilder.CurrentSlide++;
            _scenarioBuilder.LoadSlide(_scenarioBuilder.CurrentSlide);
        }

        /// <summary>
        /// The index is lowered before loading, so Previous must only be offered above the first
        /// slide; from slide 0 it would become -1.
        /// </summary>
        public void GoToPrevious()
        {
            _scenarioBuilder.CurrentSlide--;
            _scenarioBuilder.LoadSlide(_scenarioBuilder.CurrentSlide);
        }

        /// <summary>
        /// Sends the requests and then closes the popup; Execute sends without closing.
        /// </summary>
        public void ExecuteAndClose(FdtList<DtmRequestMessage> list)
        {
            WizardPopupViewModel.CustomSendRequestMessage(list);
            WizardPopupViewModel.ClosePopup();
        }
        public void Execute(FdtList<DtmRequestMessage> list)
        {
            WizardPopupViewModel.CustomSendRequestMessage(list);
        }
        public IDtmUiViewModel GetDtmUiViewModel()
        {
            return WizardPopupViewModel.DtmUiViewModel;
        }

        public string GetOnlineParameter1Value()
        {
            // Param1 must be a string-typed parameter view model, or this cast throws
            // InvalidCastException.
            var param1 = (TypedParameterControlViewModel<string>)WizardPopupViewModel.Param1;
            return param1.Value;
        }
        public string GetOnlineParameter1Unit()
        {
            return WizardPopupViewModel.Param1.Unit;
        }
        public MultiBinding GetBindingOnlineParameter1Value()
        { 
            // The three one-way bindings give PrecisionConverter the value, its text type and its
            // culture, in that order, as its values array.
            var value = new Binding("Value") { Source = WizardPopupViewModel.Param1, Mode = BindingMode.OneWay };
            var type = new Binding("TextType") { Source = WizardPopupViewModel.Param1, Mode = BindingMode.OneWay };
            var culture = new Binding("CurrentCulture") { Source = WizardPopupViewModel.Param1, Mode = BindingMode.OneWay };

            return new MultiBinding
            {
                Bindings = { value, type, culture },
                Converter = new PrecisionConverter()
            };
        }

        public string GetOnlineParameter2Value()
        {
            var param2 = (TypedParameterControlViewModel<string>)WizardPopupViewModel.Param2;
            return param2.Value;
        }

        public string GetOnlineParameter2Unit()
        {
            return WizardPopupViewModel.Param2.Unit;
        }

        public void RefreshData()
        {
            // Asks the popup to reload its control data from the DataStream source. The
            // constructor also runs this once.
            WizardPopupViewModel.RefreshControlData(DataSource.DataStream);
        }

        /// <summary>
        /// Returns true only for text that the culture parses as a number and that does not contain
        /// the other decimal mark. Example under en-US: "1,000" parses as 1000 with AllowThousands
        /// but is rejected because it contains ",". Under a culture whose decimal mark is ",", the
        /// text "1.5" is rejected.
        /// </summary>
        public bool FloatValidation(object ParamValue, System.Globalization.CultureInfo cultureInfo)
        {
            if (ParamValue == null)
                return false;
            double doubleParam = 0;
            // A non-string argument becomes null here. TryParse then fails and the method returns
            // false before Contains runs.
            var str = ParamValue as string;
            var validValue = Double.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, cultureInfo, out doubleParam);
            var invalidFormat = cultureInfo.NumberFormat.NumberDecimalSeparator == "," ? "." : ",";
            if (validValue && !str.Contains(invalidFormat))
            {
                return validValue;
            }
            return false;
        }

        /// <summary>
        /// Accepts eight hex digits, with dashes allowed between them; each dash-separated group
        /// must parse as hex. "0A-1B-2C-3D" and "0A1B2C3D" pass. "0A--1B2C3D" fails because the
        /// empty group between the two dashes does not parse.
        /// </summary>
        public bool SecureCodeValidation(object ParamValue, System.Globalization.CultureInfo cultureInfo)
        {
            if (ParamValue == null)
                return false;
            string str = ParamValue as string;
            string[] str2 = str.Split('-');
            str = str.Replace("-", "");
            // Length is counted after dropping dashes, so underscores left from an unfinished mask
            // count toward eight and then fail the hex parse.
            if (str.Length != 8)
                return false;
            foreach (var item in str2)
            {
                try
                {
                    int test = int.Parse(item, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reformats typed security-code text into the mask "__-__-__-__". Dashes are stripped,
        /// spaces become underscores, a dash follows every two characters, and short results are
        /// padded to eleven characters. Example: "A1B" becomes "A1-B", then "A1-B_-__-__".
        /// </summary>
        public string ReturnValidatedCode(string value, string oldValue)
        {
            value = value.Replace("-", "");
            value = value.Replace(" ", "_");
            string str = Regex.Replace(value, ".{2}", "$0-");
            if (str.Length > 0)
            {
                if (str[str.Length - 1] == '-')
                {
                    // The regex adds a dash after each full pair, so an even character count
                    // leaves a trailing dash to drop; "A1B2" gives "A1-B2-", then "A1-B2".
                    str = str.Remove(str.Length - 1);
                }
                // Longer than the mask means a character was typed into a full mask. The first
                // position where the text differs from oldValue decides the result. If oldValue
                // has "_" there, the typed character is taken. If the new text has "_" there, its
                // first eleven characters are kept. Otherwise oldValue is returned unchanged.
                // Example: "C" typed before "__-__-__-__" gives "C_-__-__-__-_"; it differs at
                // position 0, so the result is "C_-__-__-__".
                if (str.Length > 11)
                {
                    for (int i = 0; i < oldValue.Length; i++)
                    {
                        if (oldValue[i] != str[i])
                        {
                            var strBuilder = new StringBuilder(oldValue);
                            if (oldValue[i] == '_')
                            {
                                strBuilder[i] = str[i];
                                oldValue = strBuilder.ToString();
                                break;
                            }
                            else if (str[i] == '_')
                            {
                                oldValue = str.Substring(0, 11);
                                break;
                            }
                            else
                                break;

                        }
                    }
                }
                if (str.Length <= 11)
                {
                    // Positions 2, 5 and 8 are the dash slots of the mask; every other missing
                    // slot is filled with "_".
                    for (int i = str.Length; i < 11; i++)
                    {
                        switch (i)
                        {
                            case 2:
                            case 5:
                            case 8:
                                {
                                    str += "-";
                                    break;
                                }
                            default:
                                {
                                    str += "_";
                                    break;
                                }
                        }
                    }
                    oldValue = str;
                }
            }
            else
            {
                // Empty input (or input that is only dashes) resets to the blank mask.
                oldValue = "__-__-__-__";
            }
            return oldValue;
        }

        /// <summary>
        /// Setting Handled blocks the typed text from reaching the control when it contains
        /// anything but digits or ".". A "," is blocked even in cultures that use it as the decimal
        /// mark.
        /// </summary>
        public void OnlyNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var r = new Regex("[^0-9\\.]");
            e.Handled = r.IsMatch(e.Text);
        }

        public void HexPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Allows hex digits, "." and "_"; a "-" cannot be typed.
            var r = new Regex("[^a-fA-F0-9\\._]");
            e.Handled = r.IsMatch(e.Text);
        }
    }
}
