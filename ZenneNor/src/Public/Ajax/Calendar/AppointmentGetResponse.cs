/*
 * Holds the appointment read from the reply's data field.
 */
namespace ZenneNor.Public.Ajax.Calendar {

    using JsonFx.Json;

    public class AppointmentGetResponse : BaseResponse {

        [JsonName("data")]
        public Appointment Appointment {
            get; 
            set;
        }
    }
}
