/*
 * Declares assembling an EcLicense object.
 */
namespace ExcelConnector.Models.License
{
    public interface ILicense
    {
        EcLicense AssembleEcLicense();
    }
}
