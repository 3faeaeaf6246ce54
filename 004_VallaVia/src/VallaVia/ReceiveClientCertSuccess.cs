/*
 * Holds identity fields tied to a PC number. The constructor sets every string to empty and Sex to
 * 2, leaving only PcNo at its default of 0.
 */
namespace VallaVia
{
    public class ReceiveClientCertSuccess
    {
        public int PcNo { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        public string BirthDate { get; set; }
        public int Sex { get; set; }
        public string PhoneNumber { get; set; }
        public string CI { get; set; }

        public ReceiveClientCertSuccess ()
        {
            Name = "";
            Id = "";
            BirthDate = "";
            Sex = 2;
            PhoneNumber = "";
            CI = "";
        }
    }

}
