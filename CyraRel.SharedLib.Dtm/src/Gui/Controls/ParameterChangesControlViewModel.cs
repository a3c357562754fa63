/*
 * Keeps an observable log of parameter changes and re-translates each entry's error text and
 * parameter name. This happens whenever the display language changes, or when an entry is added
 * through the ParamChangeLog overload. Translations come from the DTM view model, and the resource
 * provider serves as a second source.
 */
using System.Collections.ObjectModel;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class ParameterChangesControlViewModel
    {  
        #region Members

        IDtmUiViewModel _dtmVM;
        IResourceProvider _resourceProvider;

        #endregion
        #region Construction

        public ParameterChangesControlViewModel(IDtmUiViewModel dtmVM, IResourceProvider resourceProvider)
        {
            _dtmVM = dtmVM;
            _dtmVM.CurrentCultureChanged += UpdateTranslation;
            _resourceProvider = resourceProvider;
            LogCollection = new ObservableCollection<ParamChangeLog>();

        }

        #endregion

        #region Public Properties

        public ObservableCollection<ParamChangeLog> LogCollection { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each entry keeps its tokens, so translation can be redone any number of times. An entry
        /// with a null error token, or a null or empty parameter token, keeps its current text for
        /// that field.
        /// </summary>
        private void UpdateTranslation(object sender, System.EventArgs e)
        {
            if (LogCollection.Count > 0 ) {
                foreach(ParamChangeLog pl in LogCollection)
                {
                    if (pl.ErrorInfoToken != null)
                    {
                        pl.ErrorInfo = _dtmVM.TranslateToken(new ResourceToken("", pl.ErrorInfoToken));
                    }

                    if (pl.ParamIdToken != null && pl.ParamIdToken != "") {
                        string paramName = _dtmVM.TranslateToken(new ResourceToken("", pl.ParamIdToken));
                        // A DTM result that starts with "(" is replaced by the resource provider's
                        // translation for the current culture.
                        if (paramName.StartsWith("("))
                        {
                            pl.ParamId = _resourceProvider.TranslateToken(new ResourceToken("", pl.ParamIdToken), _dtmVM.CurrentCulture);
                        }
                        else
                        {
                            pl.ParamId = paramName;
                        }
                    }
                }

            }
        }
        public void AddParameterLog(MmSoftware.DtmManager.Parameter.Types.IParameter parameter)
        {
            this.LogCollection.Add(new ParamChangeLog (parameter));
        }

        public void AddParameterLog(ParamChangeLog paramChangeLog)
        {
            // Ids follow the list count, so with two entries already logged the next one gets Id
            // 3.
            paramChangeLog.Id = LogCollection.Count + 1;
            this.LogCollection.Add(paramChangeLog);
            UpdateTranslation(null,null);
        }
     
        #endregion       
    }
}
