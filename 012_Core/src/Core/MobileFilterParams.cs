/*
 * Adds no members; exposes the data-object filter parameters as a Core type.
 */
using DraviRia.ServiceModels;


namespace Core
{
    public class MobileFilterParams : DataObjects.FilterParams
    {
    }
}
