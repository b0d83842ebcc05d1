/*
 * Defines four callbacks, each taking a source id and a URI, for adding or deleting a source or a
 * document.
 */
namespace Priritia.Plugins.CommonPlugin
{
    public interface ISourceMonitoringCallbackParent
    {
        void AddSourceFromMonitor(string sourceId, string uri);
        void AddDocumentFromMonitor(string sourceId, string uri);
        void DeleteSourceFromMonitor(string sourceId, string uri);
        void DeleteDocumentFromMonitor(string sourceId, string uri);
    }
}
