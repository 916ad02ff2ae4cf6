/*
 * Fetches a URL's body as a string through one shared HttpClient.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace CGJS_Key_Tool {
  public static class WebConn {
    private static readonly HttpClient client = new HttpClient();

    public static Task<string> OpeProdKey(string url) {
      return client.GetStringAsync(url);
    }
  }
}
