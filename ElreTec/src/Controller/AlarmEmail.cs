/*
 * Sends noise alarm mails and test mails over SMTP, each on a new thread, so the caller never
 * waits on the network. SendAlarmEmail reads the SMTP settings from Common.GetEmailConfig and
 * addresses the message to every entry in the device's AlarmEmail list. SendTestEmail takes its
 * settings as an argument and reports progress and errors through ProgressIndicator. Both
 * configure the client the same way, log the host, try the send once, and dispose the client and
 * the message whatever the outcome. Failures are caught and logged, never passed back to the
 * caller.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using System;
using System.Linq;
using System.Net.Mail;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.Controller
{
    public class AlarmEmail
    {
        /// <summary>
        /// Returns at once. The thread is not marked as background, so a send still in progress can
        /// keep the process alive until it finishes or times out.
        /// </summary>
        public void SendAlarmEmail(KnownDevice dev, DateTime dt, float measurement, string unit)
        {
            var fromMyThread = new Thread(() =>
            {
                try
                {
                    // A null device or an empty recipient list ends the thread without contacting
                    // the server. The check runs on the worker thread, so the caller cannot tell
                    // that nothing was sent.
                    if ((dev == null) || (dev.AlarmEmail.Count == 0))
                        return;

                    // The settings are read when the thread runs, not when the method is called.
                    Model.Common.EmailConfig eml = Model.Common.GetEmailConfig();

                    string eml_sender = eml.Sender;

                    string eml_passwrd = eml.Password;

                    string eml_host = eml.Host;


                    MailMessage message = new MailMessage();
                    // MailAddressCollection.Add parses each entry. A malformed address throws here
                    // and the outer catch logs it, so no recipient gets the mail.
                    foreach (string recipient in dev.AlarmEmail)
                    {
                        message.To.Add(recipient);
                    }

                    MailAddress sendFrom = new MailAddress(eml_sender, "AlnoTor alarm");
                    message.From = sendFrom;

                    // {1:0.0} rounds to one decimal, so a measurement of 72.46 in dB(A) appears as
                    // "Level: 72.5 dB(A)". The time uses the short, culture-dependent format.
                    message.Subject = string.Format("Noise alarm from {0}, Level: {1:0.0} {2}, Time: {3}",
                                                     dev.Name,
                                                     measurement,
                                                     unit,
                                                     dt.ToShortTimeString());


                    // AlarmDelay is in milliseconds: dividing by 1000f and formatting with {6:0}
                    // turns 15000 into "15 seconds". The threshold is always labelled dB(A),
                    // whatever unit was passed in.
                    message.Body = string.Format("Noise level was exceeded on the noise level meter: {0}:\r\n" +
                                                "{1} {2}: {3:0.0} {4}\r\nThreshold of alarm is more than {5:0.0} dB(A) for {6:0} seconds\r\n" +
                                                "This is an auto-generated message - please do not reply!!",
                                                dev.Name,
                                                dt.ToShortDateString(),
                                                dt.ToLongTimeString(),
                                                measurement,
                                                unit,
                                                dev.AlarmThreshold,
                                                dev.AlarmDelay / 1000f);

                    SmtpClient smtp = new SmtpClient();
                    smtp.Port = eml.Port;
                    smtp.Host = eml_host;
                    smtp.EnableSsl = eml.UseSSL;
                    // The timeout is in milliseconds, so Send has two minutes before it throws.
                    smtp.Timeout = 120000;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.UseDefaultCredentials = false;
                    // The sender address is also the SMTP user name.
                    smtp.Credentials = new NetworkCredential(eml_sender, eml_passwrd);


                    message.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

                    DebugLog.Log("Sending an e-mail message by using the SMTP host=" + smtp.Host + ".");

                    try
                    {
                        // Send blocks only this worker thread. The chart marker is added only when
                        // Send returns without throwing and the device has ShowEmailSendOnChart
                        // set.
                        smtp.Send(message);
                        if (dev.ShowEmailSendOnChart)
                            Common.AlarmEmailSent(dt, dev, measurement);
                    }
                    catch (Exception ex)
                    {
                        // A failed send is logged with its message only and is not retried.
                        DebugLog.Log(ex.Message);
                    }
                    finally
                    {
                        // Runs on both the success and the failure path, so the connection and
                        // message resources are always released.
                        smtp.Dispose();
                        message.Dispose();
                    }


                }
                catch (Exception ex)
                {
                    DebugLog.Log(ex.Message);
                }
            });
            fromMyThread.Start();
        }

        /// <summary>
        /// Uses the configuration passed in rather than the stored one, so the values the caller
        /// supplies are exactly the values tested.
        /// </summary>
        public static void SendTestEmail(string recipient, Model.Common.EmailConfig cfg)
        {

            var fromMyThread = new Thread(() =>
            {
                try
                {
                    // Progress goes to 10 here, to 20 just before Send and to 100 after it. An
                    // error goes to HandleError instead, so 100 is reached only when Send returns.
                    ProgressIndicator.DescribeAction("Sending test email to " + recipient);
                    ProgressIndicator.HandleProgress(10);

                    string eml_sender = cfg.Sender;

                    string eml_passwrd = cfg.Password;


                    MailMessage message = new MailMessage();
                    // A malformed recipient throws here; the outer catch reports it through
                    // HandleError as well as the log.
                    message.To.Add(recipient);

                    MailAddress sendFrom = new MailAddress(eml_sender, "AlnoTor Software");
                    message.From = sendFrom;

                    message.Subject = string.Format("Test message from AlnoTor Software");


                    message.Body = string.Format("Test message from AlnoTor Software.\r\n" +
                                                "This is an auto-generated message - please do not reply!!"
                                                );

                    SmtpClient smtp = new SmtpClient();
                    smtp.Port = cfg.Port;
                    smtp.Host = cfg.Host;
                    smtp.EnableSsl = cfg.UseSSL;
                    smtp.Timeout = 120000;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential(eml_sender, eml_passwrd);


                    message.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

                    DebugLog.Log("Sending an e-mail message by using the SMTP host=" + smtp.Host + ".");

                    try
                    {
                        ProgressIndicator.HandleProgress(20);
                        smtp.Send(message);
                        ProgressIndicator.HandleProgress(100);
                    }


                    catch (Exception ex)
                    {
                        // The progress indicator gets the full exception text, including the stack
                        // trace, while the log keeps only the message.
                        ProgressIndicator.HandleError(ex.ToString());
                        DebugLog.Log(ex.Message);

                    }
                    finally
                    {
                        smtp.Dispose();
                        message.Dispose();
                    }
                }
              
                catch (Exception ex)
                {
                    ProgressIndicator.HandleError(ex.ToString());
                    DebugLog.Log(ex.Message);

                }
                
            });
            fromMyThread.Start();
        }

    }
}
