using System;
using System.ServiceModel;
using FENRIREL.UserPlanInfoService;

/// <summary>
/// Calls one operation of the notification service (NotifyClient) at the address it is given.
/// </summary>
public sealed class ProxyHelper<TIn, TOut> where TOut : class
{
    /// <summary>
    /// Sends item to the named INotify operation at the address key; result tells whether a reply came.
    /// </summary>
    public TOut ProductLastScanDetails(string key, string operation, TIn item, string extra, ref bool result)
    {
        NotifyClient client = new NotifyClient(new BasicHttpBinding(), new EndpointAddress(key));
        try
        {
            TOut reply = (TOut)typeof(INotify).GetMethod(operation).Invoke(client, new object[] { item });
            client.Close();
            result = reply != null;
            return reply;
        }
        catch (Exception ex)
        {
            client.Abort();
            result = false;
            AppContext.Log.WriteLog("ProxyHelper|ProductLastScanDetails|" + operation, ex);
            return null;
        }
    }
}
