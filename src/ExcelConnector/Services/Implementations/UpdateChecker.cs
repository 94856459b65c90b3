/*
 * Checks whether a newer add-in build is published and shows the related dialogs.
 * IsUpdateAvailable reads the first result of the published version page and reports true when any
 * of its attachments was created after the installed MSI's release date. A progress dialog runs on
 * its own thread while the check runs. Any error is logged and counts as no update. The
 * notification dialogs are resolved from the Ninject kernel, and the new-version dialog makes its
 * own request for the page link.
 */
using ExcelConnector.Forms;
using ExcelConnector.Models.AddInVersion;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Extensions;
using ExcelConnector.Translations;
using log4net;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ExcelConnector.Services.Implementations
{
    public class UpdateChecker : IUpdateChecker
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IConfluenceRestConnector confluenceRestConnector;
        private IVersionProvider versionProvider;
        private readonly String EC365_INFO_URL = "https://docs.example/wiki/spaces/ECSD/pages/1592295425/Excel+365+Connector+for+Jira";

        [Inject]
        public UpdateChecker(IConfluenceRestConnector confluenceRestConnector, IVersionProvider versionProvider)
        {
            this.confluenceRestConnector = confluenceRestConnector;
            this.versionProvider = versionProvider;
        }

        public void ShowNewVersionAvailableNotification()
        {
            // Makes another request for the latest version, separate from the one
            // IsUpdateAvailable made.
            VersionUpdateNotification versionUpdateNotification = Constants.Ninjector.ninject.Get<VersionUpdateNotification>().Initialize(GetVersionUpdateNotificationInitializationData());
            versionUpdateNotification.ShowDialog();
        }

        private VersionUpdateNotificationInitializationData GetVersionUpdateNotificationInitializationData()
        {
            Result contentResult = GetContentResult();
            string ec365infoUrl = EC365_INFO_URL;
            return new VersionUpdateNotificationInitializationData(GetAllVersionsUrl(contentResult), ec365infoUrl);
        }

        private string GetAllVersionsUrl(Result contentResult)
        {
            // Joins the wiki base with the page's relative web UI link.
            return "https://docs.example/wiki" + contentResult._links.Webui;
        }

        public bool IsUpdateAvailable()
        {
            ProgressDialog fetchingScreen = new ProgressDialog(translate.UpdateCheckerIsUpdateAvailable, true);
            // ShowDialog blocks, so it runs on its own thread while this thread fetches the data.
            Thread progressThread = new Thread(() => fetchingScreen.ShowDialog());
            progressThread.Start();
            try
            {
                return GetLatestAttachments().Any();
            }
            catch (Exception ex)
            {
                log.Error("Cannot check latest Excel Connector version.");
                log.ErrorStackTrace(ex);
                // Every failure, including an empty result list, is reported as no update
                // available.
                return false;
            }
            finally
            {
                // The dialog was created on the other thread, so closing it is marshalled rather
                // than called directly.
                fetchingScreen.BeginInvokeIfRequired(new MethodInvoker(() => fetchingScreen.Close()));
            }
        }

        private List<AttachmentResult> GetLatestAttachments()
        {
            // Only the first result's attachments are compared.
            return confluenceRestConnector.GetAddInLatestAvailableVersion().Results.First().Children.Attachment.Results.ToList().FindAll(latestVersionPredicate());
        }

        private Result GetContentResult()
        {
            return confluenceRestConnector.GetAddInLatestAvailableVersion().Results.First();
        }

        private Predicate<AttachmentResult> latestVersionPredicate()
        {
            // The comparison is strictly later, so an attachment created at exactly the release
            // date does not count as newer.
            return attachmentResult => attachmentResult.History.CreatedDate > versionProvider.GetMsiReleaseDate();
        }

        public void ShowEndOfLifeNotification()
        {
            EndOfLife endOfLifeNotification = Constants.Ninjector.ninject.Get<EndOfLife>();
            endOfLifeNotification.ShowDialog();
        }
    }
}
