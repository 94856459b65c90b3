/*
 * Declares current and previous version strings for cloud and server, and the installer release
 * date.
 */
using System;

namespace ExcelConnector.Services.Interfaces
{
    public interface IVersionProvider
    {
        string GetCloudVersion();

        string GetCloudPrevVersion();

        string GetServerVersion();

        string GetServerPrevVersion();

        DateTime GetMsiReleaseDate();
    }
}
