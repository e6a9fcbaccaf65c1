/*
 * Email composing contract with an optional body and an optional completion callback that receives
 * a success flag.
 */
using System;

namespace DalsaNor.Interfaces
{
    public interface IMailer
    {
        void ComposeMail(string[] recipients, string subject, string messagebody = null, Action<bool> completed = null);
        /// <summary>
        /// Callers can check this before calling ComposeMail.
        /// </summary>
        bool CanSendEmail();
    }
}
