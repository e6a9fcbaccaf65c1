/*
 * Adds no members; exposes the data-object ManageAccount type as a Core type.
 */
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileManageAccount : DataObjects.ManageAccount
    {
    }
}
