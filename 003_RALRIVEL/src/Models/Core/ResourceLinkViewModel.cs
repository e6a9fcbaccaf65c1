/*
 * Exposes a MobileResourceLinkModel's fields as read-only properties for binding. Each property
 * reads the wrapped model on access, so later changes to that model show through, and Link maps to
 * ResourceLink.
 */
using Core;
using DraviRia.Extensions;

namespace RALRIVEL.Models.Core
{
    public class ResourceLinkViewModel
    {
        MobileResourceLinkModel _resourceLinkModel;
        public ResourceLinkViewModel(MobileResourceLinkModel resourceLinkModel)
        {
            _resourceLinkModel = resourceLinkModel;
        }

        public string Description => _resourceLinkModel.Description;
        public string ID => _resourceLinkModel.ID;
        public string SortOrder => _resourceLinkModel.SortOrder;
        public string Link => _resourceLinkModel.ResourceLink;
        public MobileResourceLinkModel ResourceLink => _resourceLinkModel;
    }
}
