/*
 * Carries one doctor's salutation, name, qualification and phone as strings from Retrieve.
 */
namespace Cylaza.Sysatro.CAS.Domain
{
    public class DoctorDto
    {
        public string Salutation { get; set; }
        public string DocName { get; set; }
        public string DocQualification { get; set; }
        public string DocPhone { get; set; }
    }
}
