// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): the page tree of a user interface and the
// page chosen in it.
using System.Collections.ObjectModel;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class PageSelectorViewModel : ViewModelBase
    {
        private PageSelectorItemViewModel selectedNode;

        /// <summary>The nodes in the order they were added.</summary>
        public ObservableCollection<PageSelectorItemViewModel> Nodes { get; } = new ObservableCollection<PageSelectorItemViewModel>();

        /// <summary>The node last selected; its page is the one shown.</summary>
        public PageSelectorItemViewModel SelectedNode
        {
            get { return this.selectedNode; }
            set { this.SetProperty(ref this.selectedNode, value); }
        }

        public void AddNode(PageSelectorItemViewModel node)
        {
            this.Nodes.Add(node);
        }
    }
}
