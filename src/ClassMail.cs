/*
 * ClassMailParam carries the SMTP settings and message content, and ClassMail.Send builds an
 * SmtpClient and a MailMessage from it, sends the message, and disposes both through the using
 * declarations. The password is kept encrypted and decrypted with ClassCrypt only when the
 * credentials are built. Only the Send call is inside the try, and a failure there is logged and
 * returns false.
 */
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Comp
{
    public class ClassMailParam
    {
        public string Server { get; set; }
        public int Port { get; set; }
        public bool SSL { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string ToCopy { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Attachment { get; set; }

        /// <summary>
        /// Defaults to port 587 with SSL. An empty ToCopy or Attachment means no copy recipient or
        /// no attachment.
        /// </summary>
        public ClassMailParam()
        {
            Server = "";
            Port = 587;
            SSL = true;
            Login = "";
            Password = "";
            From = "";
            To = "";
            ToCopy = "";
            Subject = "";
            Body = "";
            Attachment = "";
        }

    }

    public class ClassMail
    {
        #region Methods   
        public bool Send(ClassMailParam param)
        {
            using SmtpClient sender = new SmtpClient(param.Server, param.Port);
            // The timeout is in milliseconds, so the send waits at most 10 seconds.
            sender.Timeout = 10000;
            sender.EnableSsl = param.SSL;
            sender.Credentials = new NetworkCredential(param.Login, ClassCrypt.DecryptString(param.Password));

            using MailMessage message = new MailMessage();
            message.SubjectEncoding = Encoding.UTF8;
            message.BodyEncoding = Encoding.UTF8;
            message.From = new MailAddress(param.From);
            // MailAddressCollection.Add accepts a comma-separated list, so To can name several
            // recipients.
            message.To.Add(param.To);
            if (param.ToCopy != "")
            {
                message.CC.Add(param.ToCopy);
            }
            message.Subject = param.Subject;
            message.Body = param.Body;
            message.Priority = MailPriority.Normal;
            message.IsBodyHtml = false;

            if (param.Attachment != "")
            {
                // Attachment is a file path, and the Attachment constructor opens that file.
                message.Attachments.Add(new Attachment(param.Attachment));
            }


            try
            {
                sender.Send(message);
            }
            catch (System.Exception ex)
            {
                ClassLog.Write(ex.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
}
