/*
 * Adds no members; exposes the data-object RemoveAccount type as a Core type.
 */
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileRemoveAccount : DataObjects.RemoveAccount
    {
    }
}
