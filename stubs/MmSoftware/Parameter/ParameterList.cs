// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.ParameterAccess): access to the parameters of a
// dataset or of a working copy, by id.
using System;
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter.ParameterAccess
{
    public interface IParameterAccess
    {
        IEnumerable<IParameter> AllParameters { get; }

        /// <summary>The parameter with this id, or null.</summary>
        IParameter GetParameter(string id);
    }

    internal class ParameterList : IParameterAccess
    {
        private readonly List<IParameter> parameters = new List<IParameter>();
        private readonly Dictionary<string, ParameterWithBaseProperties> byId = new Dictionary<string, ParameterWithBaseProperties>();

        public Action<ParameterList, ParameterWithBaseProperties, ushort> Changed { get; set; }

        public IEnumerable<IParameter> AllParameters => this.parameters;

        public IParameter GetParameter(string id)
        {
            return id != null && this.byId.TryGetValue(id, out var parameter) ? parameter : null;
        }

        /// <summary>Adds the parameter; a second one with the same id takes the first one's place.</summary>
        public void Add(ParameterWithBaseProperties parameter)
        {
            if (this.byId.TryGetValue(parameter.Id, out var old))
            {
                this.parameters.Remove(old);
            }

            this.parameters.Add(parameter);
            this.byId[parameter.Id] = parameter;
            parameter.Changed = (p, propertyId) => this.Changed?.Invoke(this, p, propertyId);
        }
    }
}
