/*
 * Exposes a MobileResourceLinkModel read-only for binding. Each property reads through to the
 * wrapped model at call time, so changes to that model appear on the next read.
 */
using Core;

namespace RALRIVEL.Models.Core
{
    public class ResourceLinkViewModel
    {
        private MobileResourceLinkModel _resourceLinkModel;
        /// <summary>
        /// The model is stored without a check, so with a null model every property read throws.
        /// </summary>
        public ResourceLinkViewModel(MobileResourceLinkModel resourceLinkModel)
        {
            _resourceLinkModel = resourceLinkModel;
        }
        public string Description
        {
            get
            {
                return _resourceLinkModel.Description;
            }
        }
        public string ID
        {
            get
            {
                return _resourceLinkModel.ID;
            }
        }
        public string SortOrder
        {
            get
            {
                return _resourceLinkModel.SortOrder;
            }
        }
        public string Link
        {
            get
            {
                // Link comes from the model's ResourceLink property.
                return _resourceLinkModel.ResourceLink;
            }
        }
        public MobileResourceLinkModel ResourceLink
        {
            get
            {
                return _resourceLinkModel;
            }
        }
    }
}
