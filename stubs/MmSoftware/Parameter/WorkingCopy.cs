// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter): a working copy of a dataset. It reads values, units
// and editability through to the dataset until they are set in it; ApplyChanges writes the changed values into the
// dataset.
using System.Linq;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter
{
    public interface IWorkingCopy
    {
        IParameterAccess ParameterAccess { get; }

        bool IsDirty { get; }

        void ApplyChanges();

        void UndoChanges();
    }

    internal class WorkingCopy : IWorkingCopy
    {
        public WorkingCopy(IParameterAccess parameterAccess)
        {
            this.ParameterAccess = parameterAccess;
        }

        public IParameterAccess ParameterAccess { get; }

        public bool IsDirty => this.ParameterAccess.AllParameters.Any(p => p.IsDirty);

        public void ApplyChanges()
        {
            foreach (ParameterWithBaseProperties parameter in this.ParameterAccess.AllParameters.Where(p => p.IsDirty).ToList())
            {
                parameter.Source.TakeValue(parameter);
                parameter.IsDirty = false;
            }
        }

        public void UndoChanges()
        {
            foreach (ParameterWithBaseProperties parameter in this.ParameterAccess.AllParameters)
            {
                parameter.IsDirty = false;
            }
        }
    }
}
