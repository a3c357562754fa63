// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Rules): a rule that runs a callback on a target
// parameter when a property of a source parameter changes.
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter.Rules
{
    public delegate void ReferenceRuleCallback(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state);

    /// <summary>What changed; the project's callbacks take the source and target parameters instead.</summary>
    public class PropertyChangedInfo
    {
    }

    internal class ReferenceRule
    {
        public ReferenceRule(string sourceId, ushort sourceProperty, string targetId, ushort targetProperty, ReferenceRuleCallback callback, object state)
        {
            this.SourceId = sourceId;
            this.SourceProperty = sourceProperty;
            this.TargetId = targetId;
            this.TargetProperty = targetProperty;
            this.Callback = callback;
            this.State = state;
        }

        public string SourceId { get; }

        public ushort SourceProperty { get; }

        public string TargetId { get; }

        public ushort TargetProperty { get; }

        public ReferenceRuleCallback Callback { get; }

        public object State { get; }
    }
}
