/*
 * Adds no members; exposes the data-object SelectAccount type as a Core type.
 */
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileSelectAccount : DataObjects.SelectAccount
    {
    }
}
