/*
 * Adds no members; exposes the data-object family info type as a Core type.
 */
using DraviRia.ServiceModels;


namespace Core
{
    public class MobileBasicFamilyInfo : DataObjects.BasicFamilyInfo
    {
    }
}
