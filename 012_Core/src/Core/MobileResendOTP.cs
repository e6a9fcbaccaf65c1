/*
 * Adds no members; exposes the data-object ResendOTP type as a Core type.
 */
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileResendOTP : DataObjects.ResendOTP
    {
    }
}
