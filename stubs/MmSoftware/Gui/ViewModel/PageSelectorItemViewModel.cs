// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): one node of the page tree: a page (its view
// type and view model) or a group without a page. The page view model is joined to the user interface when the
// node is made; the view is made when it is first shown, and gets the page view model as its DataContext once it
// has loaded and the page has run PageControlLoaded.
using System;
using System.Windows;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class PageSelectorItemViewModel : ViewModelBase
    {
        private readonly Type viewType;
        private readonly DtmUiViewModel owner;
        private bool isSelected;
        private bool isExpanded;
        private object pageView;

        public PageSelectorItemViewModel(string title, string id, Type viewType, PageViewModel pageViewModel, DtmUiViewModel owner)
            : this(title, id, owner)
        {
            this.viewType = viewType;
            this.PageViewModel = pageViewModel;
            pageViewModel.PageId = id;
            pageViewModel.Initialize(owner);
        }

        /// <summary>A group node: it has no page of its own.</summary>
        public PageSelectorItemViewModel(string title, string id, DtmUiViewModel owner)
        {
            this.Title = title;
            this.Id = id;
            this.owner = owner;
        }

        public string Title { get; }

        public string Id { get; }

        public PageViewModel PageViewModel { get; }

        /// <summary>Selecting a node makes it the selector's SelectedNode.</summary>
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                this.SetProperty(ref this.isSelected, value);
                if (value)
                {
                    this.owner.PageSelector.SelectedNode = this;
                }
            }
        }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set { this.SetProperty(ref this.isExpanded, value); }
        }

        /// <summary>The view of the page; null for a group node.</summary>
        public object PageView => this.pageView ?? (this.pageView = this.CreatePageView());

        private object CreatePageView()
        {
            if (this.viewType == null)
            {
                return null;
            }

            var view = (FrameworkElement)Activator.CreateInstance(this.viewType);
            view.Loaded += (sender, e) =>
            {
                this.PageViewModel.PageControlLoaded();
                view.DataContext = this.PageViewModel;
            };
            view.Unloaded += (sender, e) => this.PageViewModel.PageControlUnloaded();
            return view;
        }
    }
}
