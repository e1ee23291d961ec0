/*
 * Calls a limits service over HTTP: each method builds a fresh client from the constructor's base
 * address and a path of the escaped node and record keys.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace SELBEVAN.LimitsCounter.Client
{
	public class LimitsCounterClient
	{
		private string _baseAddr;

		public LimitsCounterClient(string baseAddr)
		{
			_baseAddr = baseAddr;
		}

		/// <summary>
		/// Filled as node key then record key, each escaped.
		/// </summary>
		const string _apiAddAddr = "api/v1/limits/{0}/{1}";

		public async Task<bool> AddLimitAsync(string nodeKey, string recordKey)
		{
			using HttpClient client = new HttpClient()
			{
				BaseAddress = new Uri(_baseAddr),
				DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } }
			};

			// Escaping keeps slashes or spaces in a key from changing the path, e.g. key "a/b"
			// becomes "a%2Fb".
			string url = String.Format(_apiAddAddr, Uri.EscapeDataString(nodeKey), Uri.EscapeDataString(recordKey));

			using HttpResponseMessage resp = await client.PostAsync(url, null);
			// A failure status returns false without reading the body.
			if (resp.IsSuccessStatusCode)
			{
				bool isSuccess = await resp.Content.ReadAsAsync<bool>();
				return isSuccess;
			}
			else
				return false;
		}

		public async Task<LimiterStatusResult> GetStatusAsync(string nodeKey, string recordKey)
		{
			using HttpClient client = new HttpClient()
			{
				BaseAddress = new Uri(_baseAddr),
				DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } }
			};

			// Same path as adding, with a status suffix, so both calls address one record.
			string url = String.Format(_apiAddAddr, Uri.EscapeDataString(nodeKey), Uri.EscapeDataString(recordKey)) + "/status" ;

			using HttpResponseMessage resp = await client.GetAsync(url);
			// Unlike adding, a failure status throws an exception carrying the response reason
			// phrase.
			if (resp.IsSuccessStatusCode)
			{
				LimiterStatusResult statusResult = await resp.Content.ReadAsAsync<LimiterStatusResult>();
				return statusResult;
			}
			else
				throw new Exception(resp.ReasonPhrase);
		}
	}
}
