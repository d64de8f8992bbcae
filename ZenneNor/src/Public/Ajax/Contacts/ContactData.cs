/*
 * Defines the abstract generic base for contact records: dozens of name, address, phone, mail,
 * company and free-text properties, a distribution-list member array, two dates and three integer
 * counters, all mapped to JSON keys through JsonFx attributes. Each property keeps its value in a
 * private field marked JsonIgnore, so only the public property is mapped, and every write goes
 * through the inherited Set method together with the property's own name. The two dates are stored
 * as nullable doubles under the JSON keys and exposed again as DateTime wrappers, with
 * DateTime.MinValue meaning no date. Unset numbers start at MinValue sentinels that equal their
 * DefaultValue attributes.
 */
using System;
using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Contacts
{
    /// <typeparam name="T">The derived type.</typeparam>
    public abstract class ContactData<T> : OXCommonObject<T> where T : class, new()
    {
        #region Default values

        /// <summary>
        /// Starts at Double.MinValue rather than null, the same value as the DefaultValue attribute
        /// on JsonBirthday, so a new contact reports its birthday as the default. The Birthday
        /// getter reads both this sentinel and null as no date.
        /// </summary>
        [JsonIgnore]
        private double? jsonBirthday = Double.MinValue;
        /// <summary>
        /// Backs JsonAnniversary and follows the same rule as jsonBirthday: Double.MinValue marks
        /// an anniversary that was never set, matches the DefaultValue on JsonAnniversary, and
        /// makes Anniversary return DateTime.MinValue.
        /// </summary>
        [JsonIgnore]
        private double? jsonAnniversary = Double.MinValue;
        /// <summary>
        /// int.MinValue is the unset marker for NumberOfImages and equals its DefaultValue
        /// attribute, so a real count of 0 stays distinct from never set. The field has no
        /// property-style declaration after it, so this is its only declaration.
        /// </summary>
        [JsonIgnore]
        private int numberOfImages = int.MinValue;
        /// <summary>
        /// UserID starts at int.MinValue, the same value as its DefaultValue attribute, which keeps
        /// a user id of 0 distinguishable from one that was never assigned or received.
        /// </summary>
        [JsonIgnore]
        private int userID = int.MinValue;
        /// <summary>
        /// Unset marker for NumberOfDistributionList. As with the other counters, int.MinValue
        /// equals the property's DefaultValue, so only an explicitly assigned or received count
        /// differs from the default.
        /// </summary>
        [JsonIgnore]
        private int numberOfDistributionList = int.MinValue;

        #endregion

        #region Properties



        /// <summary>
        /// Each string property below follows this one-line pattern: the getter returns the private
        /// field, the setter hands the field by reference to the inherited Set with the property
        /// name, and DefaultValue(null) marks null as the value of an empty field. Title also
        /// carries an OXColumnID number, as some of the following properties do.
        /// </summary>
        [DefaultValue(null)][OXColumnID(505)][JsonName("title")] public string Title { get { return this.title; } set { Set(ref this.title, value, "Title"); } } [JsonIgnore] private string title;
        /// <summary>
        /// Serialized under last_name. The name passed to Set is the C# property name, not the JSON
        /// key, and the two differ in spelling for most properties here.
        /// </summary>
        [DefaultValue(null)][OXColumnID(502)][JsonName("last_name")] public string LastName { get { return this.lastName; } set { Set(ref this.lastName, value, "LastName"); } } [JsonIgnore] private string lastName;
        [DefaultValue(null)][OXColumnID(501)][JsonName("first_name")] public string FirstName { get { return this.firstName; } set { Set(ref this.firstName, value, "FirstName"); } } [JsonIgnore] private string firstName;
        /// <summary>
        /// Maps to display_name. This property is stored separately from FirstName and LastName;
        /// nothing here builds it from them, so it holds only what is assigned or received.
        /// </summary>
        [DefaultValue(null)][OXColumnID(500)][JsonName("display_name")] public string DisplayName { get { return this.displayName; } set { Set(ref this.displayName, value, "DisplayName"); } } [JsonIgnore] private string displayName;
        /// <summary>
        /// The C# name MiddleName differs from both the JSON key second_name and the field
        /// secondName; Set receives "MiddleName", so anything keyed on property names sees that
        /// name.
        /// </summary>
        [DefaultValue(null)][OXColumnID(503)][JsonName("second_name")] public string MiddleName { get { return this.secondName; } set { Set(ref this.secondName, value, "MiddleName"); } } [JsonIgnore] private string secondName;
        [DefaultValue(null)][OXColumnID(504)][JsonName("suffix")] public string Suffix { get { return this.suffix; } set { Set(ref this.suffix, value, "Suffix"); } } [JsonIgnore] private string suffix;
        /// <summary>
        /// Email1 is the only one of the three mail properties with an OXColumnID attribute; Email2
        /// and Email3 map to their JSON keys only.
        /// </summary>
        [DefaultValue(null)][OXColumnID(555)][JsonName("email1")] public string Email1 { get { return this.email1; } set { Set(ref this.email1, value, "Email1"); } } [JsonIgnore] private string email1;
        /// <summary>
        /// From here on the business-address and company fields carry only a JSON key and no column
        /// attribute, so they take part in JSON mapping but not in anything that reads OXColumnID.
        /// </summary>
        [DefaultValue(null)][JsonName("company")] public string Company { get { return this.company; } set { Set(ref this.company, value, "Company"); } } [JsonIgnore] private string company;
        [DefaultValue(null)][JsonName("street_business")] public string StreetBusiness { get { return this.streetBusiness; } set { Set(ref this.streetBusiness, value, "StreetBusiness"); } } [JsonIgnore] private string streetBusiness;
        [DefaultValue(null)][JsonName("postal_code_business")] public string PostalCodeBusiness { get { return this.postalCodeBusiness; } set { Set(ref this.postalCodeBusiness, value, "PostalCodeBusiness"); } } [JsonIgnore] private string postalCodeBusiness;
        [DefaultValue(null)][JsonName("city_business")] public string CityBusiness { get { return this.cityBusiness; } set { Set(ref this.cityBusiness, value, "CityBusiness"); } } [JsonIgnore] private string cityBusiness;
        [DefaultValue(null)][JsonName("country_business")] public string CountryBusiness { get { return this.countryBusiness; } set { Set(ref this.countryBusiness, value, "CountryBusiness"); } } [JsonIgnore] private string countryBusiness;
        [DefaultValue(null)][JsonName("state_business")] public string StateBusiness { get { return this.stateBusiness; } set { Set(ref this.stateBusiness, value, "StateBusiness"); } } [JsonIgnore] private string stateBusiness;
        [DefaultValue(null)][JsonName("department")] public string Department { get { return this.department; } set { Set(ref this.department, value, "Department"); } } [JsonIgnore] private string department;
        [DefaultValue(null)][JsonName("position")] public string Position { get { return this.position; } set { Set(ref this.position, value, "Position"); } } [JsonIgnore] private string position;
        [DefaultValue(null)][JsonName("room_number")] public string RoomNumber { get { return this.roomNumber; } set { Set(ref this.roomNumber, value, "RoomNumber"); } } [JsonIgnore] private string roomNumber;
        /// <summary>
        /// Although named for a count, this property is a string and holds the number_of_employees
        /// value as text, unlike the int counters that use int.MinValue as their unset marker.
        /// </summary>
        [DefaultValue(null)][JsonName("number_of_employees")] public string NumberEmployees { get { return this.numberOfEmployees; } set { Set(ref this.numberOfEmployees, value, "NumberEmployees"); } } [JsonIgnore] private string numberOfEmployees;
        [DefaultValue(null)][JsonName("telephone_business1")] public string TelephoneBusiness1 { get { return this.telephoneBusiness1; } set { Set(ref this.telephoneBusiness1, value, "TelephoneBusiness1"); } } [JsonIgnore] private string telephoneBusiness1;
        [DefaultValue(null)][JsonName("fax_business")] public string FaxBusiness { get { return this.faxBusiness; } set { Set(ref this.faxBusiness, value, "FaxBusiness"); } } [JsonIgnore] private string faxBusiness;
        /// <summary>
        /// The field is named cellularPhone1 while the property and the name passed to Set are
        /// CellularTelephone1; renaming either one must keep the string literal equal to the
        /// property name.
        /// </summary>
        [DefaultValue(null)][JsonName("cellular_telephone1")] public string CellularTelephone1 { get { return this.cellularPhone1; } set { Set(ref this.cellularPhone1, value, "CellularTelephone1"); } } [JsonIgnore] private string cellularPhone1;
        [DefaultValue(null)][JsonName("telephone_business2")] public string TelephoneBusiness2 { get { return this.telephoneBusiness2; } set { Set(ref this.telephoneBusiness2, value, "TelephoneBusiness2"); } } [JsonIgnore] private string telephoneBusiness2;
        [DefaultValue(null)][JsonName("telephone_company")] public string TelephoneCompany { get { return this.telephoneCompany; } set { Set(ref this.telephoneCompany, value, "TelephoneCompany"); } } [JsonIgnore] private string telephoneCompany;
        /// <summary>
        /// URL holds the url key as a plain string; no format is checked on set, so any text,
        /// including an empty string, is stored as given.
        /// </summary>
        [DefaultValue(null)][JsonName("url")] public string URL { get { return this.url; } set { Set(ref this.url, value, "URL"); } } [JsonIgnore] private string url;
        [DefaultValue(null)][JsonName("instant_messenger1")] public string InstantMessenger1 { get { return this.instantMessenger1; } set { Set(ref this.instantMessenger1, value, "InstantMessenger1"); } } [JsonIgnore] private string instantMessenger1;
        /// <summary>
        /// Profession is the last of the first block of plain string properties; the next members
        /// switch to the DateTime wrappers that convert to and from JsonBirthday and
        /// JsonAnniversary.
        /// </summary>
        [DefaultValue(null)][JsonName("profession")] public string Profession { get { return this.profession; } set { Set(ref this.profession, value, "Profession"); } } [JsonIgnore] private string profession;

        /// <summary>
        /// Specifies the date of birth of the contact.
        /// </summary>
        [JsonIgnore]
        public DateTime Birthday
        {
            // Derives the date from JsonBirthday on each read; no DateTime is cached, so the
            // result always reflects the current JSON value.
            get
            {
                // Two stored states mean no birthday: null, written by the setter when cleared,
                // and Double.MinValue, the initial value. For a new contact JsonBirthday is
                // Double.MinValue, so this returns DateTime.MinValue without calling Tools.
                if (!this.JsonBirthday.HasValue || this.JsonBirthday.Value == Double.MinValue) return DateTime.MinValue;
                // Every other stored number, whether received from JSON or written by the setter,
                // is converted by Tools.JsonDateToDateTime; the conversion rules are entirely in
                // that method.
                return Tools.JsonDateToDateTime(this.JsonBirthday.Value);
            }
            // Writes never touch the jsonBirthday field directly but go through JsonBirthday, so
            // the inherited Set receives the name JsonBirthday rather than Birthday.
            set
            {
                // DateTime.MinValue is the wrapper's way of clearing the date; comparing first
                // keeps that sentinel out of Tools.DateTimeToJsonDate.
                if (DateTime.MinValue == value)
                {
                    // Clearing stores null, not Double.MinValue. Round trip: set
                    // DateTime.MinValue, JsonBirthday becomes null, and the getter's null branch
                    // returns DateTime.MinValue again.
                    this.JsonBirthday = null;
                    // Returning here is needed; without it the next line would overwrite the null
                    // with the converted form of DateTime.MinValue.
                    return;
                }
                // Any other date is converted to the JSON number by Tools.DateTimeToJsonDate and
                // stored, after which the getter converts it back with the matching Tools method.
                this.JsonBirthday = Tools.DateTimeToJsonDate(value);
            }
        }
        /// <summary>
        /// Representation of the Birthday for JSON.
        /// </summary>
        [JsonName("birthday")]
        [DefaultValue(-1.7976931348623157E+308)]
        public double? JsonBirthday
        {
            // Returns the raw stored number, which may be null (cleared through Birthday),
            // Double.MinValue (never set) or a converted date; callers reading this directly must
            // handle all three.
            get { return this.jsonBirthday; }
            // Assigning here bypasses the DateTime conversion, so a value written directly is
            // later read by the Birthday getter exactly as stored, with Double.MinValue and null
            // both read as no date.
            set { this.Set(ref this.jsonBirthday, value, "JsonBirthday"); }
        }

        /// <summary>
        /// Specifies the date and time the contact reaches the anniversary.
        /// </summary>
        [JsonIgnore]
        public DateTime Anniversary
        {
            // Mirrors the Birthday getter, reading JsonAnniversary instead; each read converts
            // anew from the stored number.
            get
            {
                // Null and Double.MinValue both yield DateTime.MinValue; a freshly created contact
                // therefore reports DateTime.MinValue here until an anniversary is assigned or
                // received.
                if (!this.JsonAnniversary.HasValue || this.JsonAnniversary.Value == Double.MinValue) return DateTime.MinValue;
                // Any other stored value is handed to Tools.JsonDateToDateTime, the same
                // conversion Birthday uses.
                return Tools.JsonDateToDateTime(this.JsonAnniversary.Value);
            }
            // Writes through JsonAnniversary, so the name given to the inherited Set is
            // JsonAnniversary, not Anniversary.
            set
            {
                // DateTime.MinValue clears the anniversary and is not passed on to the conversion
                // method.
                if (DateTime.MinValue == value)
                {
                    // Stores null as the cleared state; the getter maps it back to
                    // DateTime.MinValue.
                    this.JsonAnniversary = null;
                    // Ends the setter early so the conversion below does not replace the null.
                    return;
                }
                // Converts a real date with Tools.DateTimeToJsonDate before storing it, the
                // inverse of the getter's call.
                this.JsonAnniversary = Tools.DateTimeToJsonDate(value);
            }
        }


        /// <summary>
        /// Gets or sets Nickname.
        /// </summary>
        [DefaultValue(null)][JsonName("nickname")] public string Nickname { get { return this.nickname; } set { Set(ref this.nickname, value, "Nickname"); } } [JsonIgnore] private string nickname;

        /// <summary>
        /// Gets or sets TelephoneHome1.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_home1")] public string TelephoneHome1 { get { return this.telephoneHome1; } set { Set(ref this.telephoneHome1, value, "TelephoneHome1"); } } [JsonIgnore] private string telephoneHome1;

        /// <summary>
        /// Gets or sets TelephoneHome2.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_home2")] public string TelephoneHome2 { get { return this.telephoneHome2; } set { Set(ref this.telephoneHome2, value, "TelephoneHome2"); } } [JsonIgnore] private string telephoneHome2;

        /// <summary>
        /// Gets or sets StreetHome.
        /// </summary>
        [DefaultValue(null)][JsonName("street_home")] public string StreetHome { get { return this.streetHome; } set { Set(ref this.streetHome, value, "StreetHome"); } } [JsonIgnore] private string streetHome;

        /// <summary>
        /// Gets or sets PostalcodeHome.
        /// </summary>
        [DefaultValue(null)][JsonName("postal_code_home")] public string PostalCodeHome { get { return this.postalCodeHome; } set { Set(ref this.postalCodeHome, value, "PostalCodeHome"); } } [JsonIgnore] private string postalCodeHome;

        /// <summary>
        /// Gets or sets CityHome.
        /// </summary>
        [DefaultValue(null)][JsonName("city_home")] public string CityHome { get { return this.cityHome; } set { Set(ref this.cityHome, value, "CityHome"); } } [JsonIgnore] private string cityHome;

        /// <summary>
        /// Gets or sets StateHome.
        /// </summary>
        [DefaultValue(null)][JsonName("state_home")] public string StateHome { get { return this.stateHome; } set { Set(ref this.stateHome, value, "StateHome"); } } [JsonIgnore] private string stateHome;

        /// <summary>
        /// Gets or sets CountryHome.
        /// </summary>
        [DefaultValue(null)][JsonName("country_home")] public string CountryHome { get { return this.countryHome; } set { Set(ref this.countryHome, value, "CountryHome"); } } [JsonIgnore] private string countryHome;

        /// <summary>
        /// Gets or sets FaxHome.
        /// </summary>
        [DefaultValue(null)][JsonName("fax_home")] public string FaxHome { get { return this.faxHome; } set { Set(ref this.faxHome, value, "FaxHome"); } } [JsonIgnore] private string faxHome;

        /// <summary>
        /// Gets or sets CellularTelephone2.
        /// </summary>
        [DefaultValue(null)][JsonName("cellular_telephone2")] public string CellularTelephone2 { get { return this.cellularTelephone2; } set { Set(ref this.cellularTelephone2, value, "CellularTelephone2"); } } [JsonIgnore] private string cellularTelephone2;

        /// <summary>
        /// Gets or sets TelephoneIP.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_ip")] public string TelephoneIP { get { return this.telephoneIp; } set { Set(ref this.telephoneIp, value, "TelephoneIP"); } } [JsonIgnore] private string telephoneIp;

        /// <summary>
        /// Gets or sets Email2.
        /// </summary>
        [DefaultValue(null)][JsonName("email2")] public string Email2 { get { return this.email2; } set { Set(ref this.email2, value, "Email2"); } } [JsonIgnore] private string email2;

        /// <summary>
        /// Gets or sets MaritalStatus.
        /// </summary>
        [DefaultValue(null)][JsonName("marital_status")] public string MaritalStatus { get { return this.maritalStatus; } set { Set(ref this.maritalStatus, value, "MaritalStatus"); } } [JsonIgnore] private string maritalStatus;

        /// <summary>
        /// Representation of the Anniversary for JSON.
        /// </summary>
        [JsonName("anniversary")]
        [DefaultValue(-1.7976931348623157E+308)]
        public double? JsonAnniversary
        {
            // Returns the stored number for the anniversary key: null after clearing through
            // Anniversary, Double.MinValue before any assignment, or a converted date.
            get { return this.jsonAnniversary; }
            // Goes through the inherited Set like every other property; a value assigned here is
            // later converted back by the Anniversary getter unless it is null or Double.MinValue.
            set { this.Set(ref this.jsonAnniversary, value, "JsonAnniversary"); }
        }

        /// <summary>
        /// Gets or sets InstantMessenger2.
        /// </summary>
        [DefaultValue(null)][JsonName("instant_messenger2")] public string InstantMessenger2 { get { return this.instantMessenger2; } set { Set(ref this.instantMessenger2, value, "InstantMessenger2"); } } [JsonIgnore] private string instantMessenger2;

        /// <summary>
        /// Gets or sets TelephoneAssistant.
        /// </summary>
        [DefaultValue(null)][OXColumnID(568)][JsonName("telephone_assistant")] public string TelephoneAssistant { get { return this.telephoneAssistant; } set { Set(ref this.telephoneAssistant, value, "TelephoneAssistant"); } } [JsonIgnore] private string telephoneAssistant;

        /// <summary>
        /// Gets or sets TelephonePager.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_pager")] public string TelephonePager { get { return this.telephonePager; } set { Set(ref this.telephonePager, value, "TelephonePager"); } } [JsonIgnore] private string telephonePager;

        /// <summary>
        /// Gets or sets Note.
        /// </summary>
        [DefaultValue(null)][JsonName("note")] public string Note { get { return this.note; } set { Set(ref this.note, value, "Note"); } } [JsonIgnore] private string note;

        /// <summary>
        /// Gets or sets Image1.
        /// </summary>
        [DefaultValue(null)][JsonName("image1")] public string Image1 { get { return this.image1; } set { Set(ref this.image1, value, "Image1"); } } [JsonIgnore] private string image1;

        /// <summary>
        /// Gets or sets Image1Url.
        /// </summary>
        [DefaultValue(null)][OXColumnID(606)][JsonName("image1_url")] public string Image1URL { get { return this.image1URL; } set { Set(ref this.image1URL, value, "Image1URL"); } } [JsonIgnore] private string image1URL;

        /// <summary>
        /// Gets or sets StreetOther.
        /// </summary>
        [DefaultValue(null)][JsonName("street_other")] public string StreetOther { get { return this.streetOther; } set { Set(ref this.streetOther, value, "StreetOther"); } } [JsonIgnore] private string streetOther;

        /// <summary>
        /// Gets or sets PostalCodeOther.
        /// </summary>
        [DefaultValue(null)][JsonName("postal_code_other")] public string PostalCodeOther { get { return this.postalCodeOther; } set { Set(ref this.postalCodeOther, value, "PostalCodeOther"); } } [JsonIgnore] private string postalCodeOther;

        /// <summary>
        /// Gets or sets CityOther.
        /// </summary>
        [DefaultValue(null)][JsonName("city_other")] public string CityOther { get { return this.cityOther; } set { Set(ref this.cityOther, value, "CityOther"); } } [JsonIgnore] private string cityOther;

        /// <summary>
        /// Gets or sets StateOther.
        /// </summary>
        [DefaultValue(null)][JsonName("state_other")] public string StateOther { get { return this.stateOther; } set { Set(ref this.stateOther, value, "StateOther"); } } [JsonIgnore] private string stateOther;

        /// <summary>
        /// Gets or sets CountryOther.
        /// </summary>
        [DefaultValue(null)][JsonName("country_other")] public string CountryOther { get { return this.countryOther; } set { Set(ref this.countryOther, value, "CountryOther"); } } [JsonIgnore] private string countryOther;

        /// <summary>
        /// Gets or sets TelephoneOther.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_other")] public string TelephoneOther { get { return this.telephoneOther; } set { Set(ref this.telephoneOther, value, "TelephoneOther"); } } [JsonIgnore] private string telephoneOther;

        /// <summary>
        /// Gets or sets FaxOther.
        /// </summary>
        [DefaultValue(null)][JsonName("fax_other")] public string FaxOther { get { return this.faxOther; } set { Set(ref this.faxOther, value, "FaxOther"); } } [JsonIgnore] private string faxOther;

        /// <summary>
        /// Gets or sets EMail3.
        /// </summary>
        [DefaultValue(null)][JsonName("email3")] public string Email3 { get { return this.email3; } set { Set(ref this.email3, value, "Email3"); } } [JsonIgnore] private string email3;

        /// <summary>
        /// Gets or sets TelephoneCar.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_car")] public string TelephoneCar { get { return this.telephoneCar; } set { Set(ref this.telephoneCar, value, "TelephoneCar"); } } [JsonIgnore] private string telephoneCar;

        /// <summary>
        /// Gets or sets SpouseName.
        /// </summary>
        [DefaultValue(null)][JsonName("spouse_name")] public string SpouseName { get { return this.spouseName; } set { Set(ref this.spouseName, value, "SpouseName"); } } [JsonIgnore] private string spouseName;

        /// <summary>
        /// Gets or sets TelephoneTTYTDD.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_ttytdd")] public string TelephoneTTYTDD { get { return this.telephoneTTYTDD; } set { Set(ref this.telephoneTTYTDD, value, "TelephoneTTYTDD"); } } [JsonIgnore] private string telephoneTTYTDD;

        /// <summary>
        /// Gets or sets SalesVolume.
        /// </summary>
        [DefaultValue(null)][JsonName("sales_volume")] public string SalesVolume { get { return this.salesVolume; } set { Set(ref this.salesVolume, value, "SalesVolume"); } } [JsonIgnore] private string salesVolume;

        /// <summary>
        /// Gets or sets TaxID.
        /// </summary>
        [DefaultValue(null)][JsonName("tax_id")] public string TaxID { get { return this.taxID; } set { Set(ref this.taxID, value, "TaxID"); } } [JsonIgnore] private string taxID;

        /// <summary>
        /// Gets or sets CommercialRegister.
        /// </summary>
        [DefaultValue(null)][JsonName("commercial_register")] public string CommercialRegister { get { return this.commercialRegister; } set { Set(ref this.commercialRegister, value, "CommercialRegister"); } } [JsonIgnore] private string commercialRegister;

        /// <summary>
        /// Gets or sets Branches.
        /// </summary>
        [DefaultValue(null)][JsonName("branches")] public string Branches { get { return this.branches; } set { Set(ref this.branches, value, "Branches"); } } [JsonIgnore] private string branches;

        /// <summary>
        /// Gets or sets ManagerName.
        /// </summary>
        [DefaultValue(null)][JsonName("manager_name")] public string ManagerName { get { return this.managerName; } set { Set(ref this.managerName, value, "ManagerName"); } } [JsonIgnore] private string managerName;

        /// <summary>
        /// Gets or sets AssistantName.
        /// </summary>
        [DefaultValue(null)][JsonName("assistant_name")] public string AssistentName { get { return this.assistantName; } set { Set(ref this.assistantName, value, "AssistentName"); } } [JsonIgnore] private string assistantName;

        /// <summary>
        /// Gets or sets TelephoneTelex.
        /// </summary>
        [DefaultValue(null)][JsonName("telephone_telex")] public string TelephoneTelex { get { return this.telephoneTelex; } set { Set(ref this.telephoneTelex, value, "TelephoneTelex"); } } [JsonIgnore] private string telephoneTelex;

        /// <summary>
        /// Gets or sets NumberOfChildren.
        /// </summary>
        [DefaultValue(null)][JsonName("number_of_children")] public string NumberOfChildren { get { return this.numberOfChildren; } set { Set(ref this.numberOfChildren, value, "NumberOfChildren"); } } [JsonIgnore] private string numberOfChildren;

        /// <summary>
        /// Gets or sets NumberOfImages.
        /// </summary>
        [DefaultValue(int.MinValue)][OXColumnID(596)][JsonName("number_of_images")] public int NumberOfImages { get { return this.numberOfImages; } set { Set(ref this.numberOfImages, value, "NumberOfImages"); } }

        /// <summary>
        /// Gets or sets UserID.
        /// </summary>
        [DefaultValue(int.MinValue)][OXColumnID(524)][JsonName("user_id")] public int UserID { get { return this.userID; } set { Set(ref this.userID, value, "UserID"); } }

        /// <summary>
        /// Gets or sets Userfield01.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield01")] public string Userfield01 { get { return this.userfield01; } set { Set(ref this.userfield01, value, "Userfield01"); } } [JsonIgnore] private string userfield01;

        /// <summary>
        /// Gets or sets Userfield02.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield02")] public string Userfield02 { get { return this.userfield02; } set { Set(ref this.userfield02, value, "Userfield02"); } } [JsonIgnore] private string userfield02;

        /// <summary>
        /// Gets or sets Userfield03.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield03")] public string Userfield03 { get { return this.userfield03; } set { Set(ref this.userfield03, value, "Userfield03"); } } [JsonIgnore] private string userfield03;

        /// <summary>
        /// Gets or sets Userfield04.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield04")] public string Userfield04 { get { return this.userfield04; } set { Set(ref this.userfield04, value, "Userfield04"); } } [JsonIgnore] private string userfield04;

        /// <summary>
        /// Gets or sets Userfield05.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield05")] public string Userfield05 { get { return this.userfield05; } set { Set(ref this.userfield05, value, "Userfield05"); } } [JsonIgnore] private string userfield05;

        /// <summary>
        /// Gets or sets Userfield06.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield06")] public string Userfield06 { get { return this.userfield06; } set { Set(ref this.userfield06, value, "Userfield06"); } } [JsonIgnore] private string userfield06;

        /// <summary>
        /// Gets or sets Userfield07.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield07")] public string Userfield07 { get { return this.userfield07; } set { Set(ref this.userfield07, value, "Userfield07"); } } [JsonIgnore] private string userfield07;

        /// <summary>
        /// Gets or sets Userfield08.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield08")] public string Userfield08 { get { return this.userfield08; } set { Set(ref this.userfield08, value, "Userfield08"); } } [JsonIgnore] private string userfield08;

        /// <summary>
        /// Gets or sets Userfield09.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield09")] public string Userfield09 { get { return this.userfield09; } set { Set(ref this.userfield09, value, "Userfield09"); } } [JsonIgnore] private string userfield09;

        /// <summary>
        /// Gets or sets Userfield10.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield10")] public string Userfield10 { get { return this.userfield10; } set { Set(ref this.userfield10, value, "Userfield10"); } } [JsonIgnore] private string userfield10;

        /// <summary>
        /// Gets or sets Userfield11.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield11")] public string Userfield11 { get { return this.userfield11; } set { Set(ref this.userfield11, value, "Userfield11"); } } [JsonIgnore] private string userfield11;

        /// <summary>
        /// Gets or sets Userfield12.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield12")] public string Userfield12 { get { return this.userfield12; } set { Set(ref this.userfield12, value, "Userfield12"); } } [JsonIgnore] private string userfield12;

        /// <summary>
        /// Gets or sets Userfield13.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield13")] public string Userfield13 { get { return this.userfield13; } set { Set(ref this.userfield13, value, "Userfield13"); } } [JsonIgnore] private string userfield13;

        /// <summary>
        /// Gets or sets Userfield14.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield14")] public string Userfield14 { get { return this.userfield14; } set { Set(ref this.userfield14, value, "Userfield14"); } } [JsonIgnore] private string userfield14;

        /// <summary>
        /// Gets or sets Userfield15.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield15")] public string Userfield15 { get { return this.userfield15; } set { Set(ref this.userfield15, value, "Userfield15"); } } [JsonIgnore] private string userfield15;

        /// <summary>
        /// Gets or sets Userfield16.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield16")] public string Userfield16 { get { return this.userfield16; } set { Set(ref this.userfield16, value, "Userfield16"); } } [JsonIgnore] private string userfield16;

        /// <summary>
        /// Gets or sets Userfield17.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield17")] public string Userfield17 { get { return this.userfield17; } set { Set(ref this.userfield17, value, "Userfield17"); } } [JsonIgnore] private string userfield17;

        /// <summary>
        /// Gets or sets Userfield18.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield18")] public string Userfield18 { get { return this.userfield18; } set { Set(ref this.userfield18, value, "Userfield18"); } } [JsonIgnore] private string userfield18;

        /// <summary>
        /// Gets or sets Userfield19.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield19")] public string Userfield19 { get { return this.userfield19; } set { Set(ref this.userfield19, value, "Userfield19"); } } [JsonIgnore] private string userfield19;

        /// <summary>
        /// Gets or sets Userfield20.
        /// </summary>
        [DefaultValue(null)][JsonName("userfield20")] public string Userfield20 { get { return this.userfield20; } set { Set(ref this.userfield20, value, "Userfield20"); } } [JsonIgnore] private string userfield20;

        /// <summary>
        /// Holds the members of distribution lists. Makes only sense for distribution lists.
        /// </summary>
        [DefaultValue(null)][OXColumnID(592)][JsonName("distribution_list")] public DistributionListMember[] DistributionList { get { return this.distributionList; } set { Set(ref this.distributionList, value, "DistributionList"); } } [JsonIgnore] private DistributionListMember[] distributionList;

        /// <summary>
        /// Gets or sets NumberOfDistributionList.
        /// </summary>
        [DefaultValue(int.MinValue)][OXColumnID(594)][JsonName("number_of_distribution_list")] public int NumberOfDistributionList { get { return this.numberOfDistributionList; } set { Set(ref this.numberOfDistributionList, value, "NumberOfDistributionList"); } }
        #endregion
    }
}
