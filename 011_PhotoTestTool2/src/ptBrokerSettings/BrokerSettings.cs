using System.Text;
using System.Text.Json;

namespace ptBrokerSettings
{
    /// <summary>
    /// Settings handed to ptBroker on its command line as <c>--broker_params=&lt;base64&gt;</c>:
    /// base64 of the UTF-8 JSON of this object, e.g. <c>{"BrokerHost":"http://127.0.0.1:8080"}</c>.
    /// </summary>
    public class BrokerSettings
    {
        /// <summary>Absolute URL of the processing server that answers pt_broker.php.</summary>
        public string BrokerHost { get; set; }

        public string SerializeToBase64String()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(this)));
        }

        public static BrokerSettings DeserializeFromBase64String(string encoded)
        {
            return JsonSerializer.Deserialize<BrokerSettings>(Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
        }
    }
}
