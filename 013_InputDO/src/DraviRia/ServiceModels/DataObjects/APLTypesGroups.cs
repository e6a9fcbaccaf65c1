/*
 * Declares no members of its own; everything it has comes from MobileBaseDO.
 */
using DataObjects;

namespace DraviRia.ServiceModels.DataObjects
{
    public class APLTypesGroups : MobileBaseDO
    {
        
    }
}
