/*
 * Adds no members; exposes the data-object SParams type as a Core type.
 */
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileSParams : DataObjects.SParams
    {
    }
}
