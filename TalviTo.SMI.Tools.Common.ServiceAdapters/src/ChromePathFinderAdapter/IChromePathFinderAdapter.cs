/*
 * Contract for locating the Chrome executable and for opening, closing and clearing Chrome;
 * AuthClientAdapter passes the result of GetChromePath to Process.Start.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter
{
    public interface IChromePathFinderAdapter
	{
		string Error { get; set; }
		BaseEvent ChromeEvent { get; set; }
		string GetChromePath();
		Task<bool> CloseChrome(bool suppressMessageEvents = false);
		Task<bool> OpenChrome(string url);
		Task<bool> ClearChromeCache();
		Task<bool> ClearChromeCacheAndCookies();
	}
}
