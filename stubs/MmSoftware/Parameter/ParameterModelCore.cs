// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter): a dataset of parameters with defaults,
// reference rules and working copies.
using System.Collections.Generic;
using System.Linq;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.Parameter.Rules;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter
{
    public class ParameterGroup
    {
        public ResourceToken Label { get; set; }
    }

    public abstract class ParameterModelCore
    {
        private readonly List<ReferenceRule> rules = new List<ReferenceRule>();
        private readonly ParameterList parameters = new ParameterList();

        protected ParameterModelCore()
        {
            this.parameters.Changed = this.RunRules;
        }

        public ParameterGroup DefaultParameterGroup { get; } = new ParameterGroup();

        public IParameterAccess ParameterAccess => this.parameters;

        public ResourceToken C(string constant) => new ResourceToken(constant);

        /// <summary>Sets every parameter to its default value.</summary>
        public void ApplyDefaultValues()
        {
            foreach (ParameterWithBaseProperties parameter in this.parameters.AllParameters)
            {
                parameter.ApplyDefault();
            }
        }

        /// <summary>A copy that reads through to this dataset until its parameters are changed.</summary>
        public IWorkingCopy CreateWorkingCopy()
        {
            var copy = new ParameterList { Changed = this.RunRules };
            foreach (ParameterWithBaseProperties parameter in this.parameters.AllParameters)
            {
                copy.Add(parameter.CreateCopy());
            }

            return new WorkingCopy(copy);
        }

        /// <summary>
        /// When property <paramref name="sourceProperty"/> of the source changes, <paramref name="callback"/> gets the
        /// sources of every rule with the same target and callback, in the order they were added.
        /// </summary>
        public void AddReferenceRule(string sourceId, ushort sourceProperty, string targetId, ushort targetProperty, ReferenceRuleCallback callback, object state)
        {
            this.rules.Add(new ReferenceRule(sourceId, sourceProperty, targetId, targetProperty, callback, state));
        }

        protected TParameter Add<TParameter, T>(string id, ResourceToken label, T defaultValue, ResourceToken unit, bool isEditable)
            where TParameter : Parameter<T>, new()
        {
            var parameter = new TParameter { Id = id, Label = label, Unit = unit, IsEditable = isEditable, DefaultValue = defaultValue };
            parameter.Value = defaultValue;
            parameter.IsDirty = false;
            this.parameters.Add(parameter);
            return parameter;
        }

        protected TParameter AddEnum<TParameter>(string id, ResourceToken label, List<EnumerationEntry> entries, EnumerationEntry defaultEntry, ResourceToken unit, bool isEditable)
            where TParameter : EnumerationTypeParameter, new()
        {
            var parameter = this.Add<TParameter, int>(id, label, defaultEntry?.Value ?? 0, unit, isEditable);
            parameter.Entries = entries;
            return parameter;
        }

        private void RunRules(ParameterList access, ParameterWithBaseProperties changed, ushort propertyId)
        {
            foreach (var rule in this.rules.Where(r => r.SourceId == changed.Id && r.SourceProperty == propertyId).ToList())
            {
                var target = access.GetParameter(rule.TargetId);
                if (target == null)
                {
                    continue;
                }

                var sources = this.rules.Where(r => r.TargetId == rule.TargetId && r.Callback == rule.Callback)
                                  .Select(r => access.GetParameter(r.SourceId)).Where(p => p != null).Distinct().ToList();
                rule.Callback(new PropertyChangedInfo(), sources, target, rule.TargetProperty, rule.State);
            }
        }
    }
}
