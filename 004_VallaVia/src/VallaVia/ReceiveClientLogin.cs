
/*
 * Holds login input for a PC. The constructor empties Id, Password and GuestNumber, while PcNo,
 * LoginType and IsIgnoreIntegration start at 0.
 */
namespace VallaVia
{
    public class ReceiveClientLogin
    {
        public int PcNo { get; set; }
        public string Id { get; set; }        
        public string Password { get; set; }
        public int LoginType { get; set;}
        public string GuestNumber { get; set; }
        public int IsIgnoreIntegration { get; set; }
        public ReceiveClientLogin ()
        { 
            Id = "";            
            Password = "";
            GuestNumber = "";
        }
    }

}
