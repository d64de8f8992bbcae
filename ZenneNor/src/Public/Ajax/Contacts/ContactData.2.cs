/*
 * Holds contact fields as an abstract generic base over OXCommonObject<T>, with each field exposed
 * as a public property whose JSON key is fixed by a JsonFx JsonName attribute. The private backing
 * fields are hidden from the serializer with JsonIgnore. Every stored property reads its field
 * directly and writes through the inherited Set(ref field, value) helper, so all writes pass
 * through one shared path. Unset state is null for strings and the array, int.MinValue for the
 * integer counters, and double.MinValue for the two nullable JSON date numbers. Birthday and
 * Anniversary are unserialized DateTime views that convert to and from those numbers through
 * Tools.
 */
using System;
using System.ComponentModel;
using JsonFx.Json;
using JsonFx.Serialization;

namespace ZenneNor.Public.Ajax.Contacts
{
    /// <summary>
    /// Contact data structure class holding all fields that are shared
    /// between a makeshift contact and a regular contact.
    /// </summary>
    public abstract class ContactData<T> : OXCommonObject<T> where T : class, new()
    {
        #region Fields

        /// <summary>
        /// Every backing field below carries JsonIgnore, so the JSON shape comes only from the
        /// properties' JsonName attributes and not from these field names. A new field needs both
        /// the JsonIgnore here and a property carrying a JsonName, or it will not appear on the
        /// wire under the intended key.
        /// </summary>
        [JsonIgnore]
        private string title;

        [JsonIgnore]
        private string lastName;

        [JsonIgnore]
        private string firstName;

        [JsonIgnore]
        private string displayName;

        /// <summary>
        /// Backs the MiddleName property, whose JSON key is second_name, so the field, property and
        /// key use different words for the same value.
        /// </summary>
        [JsonIgnore]
        private string secondName;

        [JsonIgnore]
        private string suffix;

        [JsonIgnore]
        private string email1;

        [JsonIgnore]
        private string company;

        [JsonIgnore]
        private string streetBusiness;

        [JsonIgnore]
        private string postalCodeBusiness;

        [JsonIgnore]
        private string cityBusiness;
      
        [JsonIgnore]
        private string countryBusiness;

        [JsonIgnore]
        private string stateBusiness;

        [JsonIgnore]
        private string department;

        [JsonIgnore]
        private string position;

        [JsonIgnore]
        private string roomNumber;

        /// <summary>
        /// Kept as a string with no numeric parsing, so any text the server sends or a caller sets
        /// passes through unchanged, and null means nothing was set.
        /// </summary>
        [JsonIgnore]
        private string numberOfEmployees;

        [JsonIgnore]
        private string telephoneBusiness1;

        [JsonIgnore]
        private string faxBusiness;

        /// <summary>
        /// Backs CellularTelephone1, whose JSON key is cellular_telephone1, even though this field
        /// name uses Phone instead of Telephone.
        /// </summary>
        [JsonIgnore]
        private string cellularPhone1;

        [JsonIgnore]
        private string telephoneBusiness2;

        [JsonIgnore]
        private string telephoneCompany;

        [JsonIgnore]
        private string url;

        [JsonIgnore]
        private string instantMessenger1;

        [JsonIgnore]
        private string profession;

        /// <summary>
        /// Starts at double.MinValue to match the property's DefaultValue attribute. Because the
        /// type is nullable, null is a second absent state, and the Birthday view treats both as no
        /// date.
        /// </summary>
        [JsonIgnore]
        private double? jsonBirthday = double.MinValue;

        [JsonIgnore]
        private string nickname;

        [JsonIgnore]
        private string telephoneHome1;

        [JsonIgnore]
        private string telephoneHome2;

        [JsonIgnore]
        private string streetHome;

        [JsonIgnore]
        private string postalCodeHome;

        [JsonIgnore]
        private string cityHome;

        [JsonIgnore]
        private string stateHome;

        [JsonIgnore]
        private string countryHome;

        [JsonIgnore]
        private string faxHome;

        [JsonIgnore]
        private string cellularTelephone2;

        [JsonIgnore]
        private string telephoneIp;

        [JsonIgnore]
        private string email2;

        [JsonIgnore]
        private string maritalStatus;

        /// <summary>
        /// Same dual absent state as jsonBirthday: double.MinValue on a fresh instance, and null
        /// after the Anniversary view is cleared.
        /// </summary>
        [JsonIgnore]
        private double? jsonAnniversary = double.MinValue;

        [JsonIgnore]
        private string instantMessenger2;

        [JsonIgnore]
        private string telephoneAssistant;

        [JsonIgnore]
        private string telephonePager;

        [JsonIgnore]
        private string note;

        /// <summary>
        /// image1 and image1URL are independent strings, and nothing in this class keeps them, or
        /// numberOfImages, consistent with each other.
        /// </summary>
        [JsonIgnore]
        private string image1;

        [JsonIgnore]
        private string image1URL;

        [JsonIgnore]
        private string streetOther;

        [JsonIgnore]
        private string postalCodeOther;

        [JsonIgnore]
        private string cityOther;

        [JsonIgnore]
        private string stateOther;

        [JsonIgnore]
        private string countryOther;

        [JsonIgnore]
        private string telephoneOther;

        [JsonIgnore]
        private string faxOther;

        [JsonIgnore]
        private string email3;

        [JsonIgnore]
        private string telephoneCar;

        [JsonIgnore]
        private string spouseName;

        [JsonIgnore]
        private string telephoneTTYTDD;

        /// <summary>
        /// Stored as text like the other size figures here, so no currency or number format is
        /// enforced.
        /// </summary>
        [JsonIgnore]
        private string salesVolume;

        [JsonIgnore]
        private string taxID;

        [JsonIgnore]
        private string commercialRegister;

        [JsonIgnore]
        private string branches;

        [JsonIgnore]
        private string managerName;

        /// <summary>
        /// Backs the property spelled AssistentName, whose JSON key is assistant_name, so searching
        /// for either spelling finds only part of the mapping.
        /// </summary>
        [JsonIgnore]
        private string assistantName;

        [JsonIgnore]
        private string telephoneTelex;

        [JsonIgnore]
        private string numberOfChildren;

        /// <summary>
        /// int cannot be null, so int.MinValue is the only "not set" marker. This keeps a real 0
        /// distinct from an untouched instance, and the property's DefaultValue attribute must stay
        /// equal to this initializer.
        /// </summary>
        [JsonIgnore]
        private int numberOfImages = int.MinValue;

        /// <summary>
        /// Uses the same int.MinValue sentinel as numberOfImages, so code that checks whether a
        /// user id is present must compare against int.MinValue rather than 0.
        /// </summary>
        [JsonIgnore]
        private int userID = int.MinValue;

        /// <summary>
        /// userfield01 through userfield20 are twenty separate free-form strings, each with its own
        /// property and JsonName. There is no indexer or collection over them, so adding another
        /// slot means adding a field, a property and a key by hand.
        /// </summary>
        [JsonIgnore]
        private string userfield01;

        [JsonIgnore]
        private string userfield02;

        [JsonIgnore]
        private string userfield03;

        [JsonIgnore]
        private string userfield04;

        [JsonIgnore]
        private string userfield05;

        [JsonIgnore]
        private string userfield06;

        [JsonIgnore]
        private string userfield07;

        [JsonIgnore]
        private string userfield08;

        [JsonIgnore]
        private string userfield09;

        [JsonIgnore]
        private string userfield10;

        [JsonIgnore]
        private string userfield11;

        [JsonIgnore]
        private string userfield12;

        [JsonIgnore]
        private string userfield13;

        [JsonIgnore]
        private string userfield14;

        [JsonIgnore]
        private string userfield15;

        [JsonIgnore]
        private string userfield16;

        [JsonIgnore]
        private string userfield17;

        [JsonIgnore]
        private string userfield18;

        [JsonIgnore]
        private string userfield19;

        [JsonIgnore]
        private string userfield20;

        /// <summary>
        /// A null default stands for no list. The array is stored as handed in through Set, and
        /// this class does not inspect its elements.
        /// </summary>
        [JsonIgnore]
        private DistributionListMember[] distributionList;

        /// <summary>
        /// The entry count is stored on its own, not computed from distributionList.Length.
        /// Assigning the array leaves this count untouched, so a caller that changes one has to set
        /// the other to keep them in agreement.
        /// </summary>
        [JsonIgnore]
        private int numberOfDistributionList = int.MinValue;

        #endregion

        #region Properties

        /// <summary>
        /// Title of the person for addressing
        /// </summary>
        [DefaultValue(null), OXColumnID(505), JsonName("title")]
        public string Title
        {
            get { return title; }
            // Like every stored property here, the setter goes through the base class's Set rather
            // than assigning the field. Writing a backing field directly from a subclass would
            // skip whatever that shared path does.
            set { Set(ref title, value); }
        }

        /// <summary>
        /// Last or family name
        /// </summary>
        [JsonName("last_name"), DefaultValue(null), OXColumnID(502)]
        public string LastName
        {
            get { return lastName; }
            set { Set(ref lastName, value); }
        }

        /// <summary>
        /// First or given name
        /// </summary>
        [OXColumnID(501), JsonName("first_name"), DefaultValue(null)]
        public string FirstName
        {
            get { return firstName; }
            set { Set(ref firstName, value); }
        }

        /// <summary>
        /// Display name
        /// </summary>
        [DefaultValue(null), OXColumnID(500), JsonName("display_name")]
        public string DisplayName
        {
            get { return displayName; }
            // The display name is stored independently. Nothing in this class builds it from
            // FirstName, MiddleName or LastName, so changing those leaves DisplayName as it was.
            set { Set(ref displayName, value); }
        }

        /// <summary>
        /// Middle name
        /// </summary>
        [OXColumnID(503), JsonName("second_name"), DefaultValue(null)]
        public string MiddleName
        {
            get { return secondName; }
            // Reads the secondName field. The public name says middle while the field and the JSON
            // key second_name say second.
            set { Set(ref secondName, value); }
        }

        /// <summary>
        /// Appendix to the name for addressing like jun. or I
        /// </summary>
        [DefaultValue(null), OXColumnID(504), JsonName("suffix")]
        public string Suffix
        {
            get { return suffix; }
            set { Set(ref suffix, value); }
        }

        /// <summary>
        /// E-mail-address 
        /// </summary>
        [OXColumnID(555), JsonName("email1"), DefaultValue(null)]
        public string Email1
        {
            get { return email1; }
            // Email1, Email2 and Email3 are three unrelated slots with no format check and no
            // ordering rule. Setting one never shifts values into another.
            set { Set(ref email1, value); }
        }

        /// <summary>
        /// Company
        /// </summary>
        [JsonName("company"), DefaultValue(null)]
        public string Company
        {
            get { return company; }
            set { Set(ref company, value); }
        }

        /// <summary>
        /// Street
        /// </summary>
        [DefaultValue(null), JsonName("street_business")]
        public string StreetBusiness
        {
            get { return streetBusiness; }
            // The business address is spread over five flat strings (street, postal code, city,
            // country, state) with no grouping object, and the home and other addresses repeat the
            // same pattern with their own keys.
            set { Set(ref streetBusiness, value); }
        }

        /// <summary>
        /// Zip code
        /// </summary>
        [JsonName("postal_code_business"), DefaultValue(null)]
        public string PostalCodeBusiness
        {
            get { return postalCodeBusiness; }
            set { Set(ref postalCodeBusiness, value); }
        }

        /// <summary>
        /// Business city
        /// </summary>
        [DefaultValue(null), JsonName("city_business")]
        public string CityBusiness
        {
            get { return cityBusiness; }
            set { Set(ref cityBusiness, value); }
        }

        /// <summary>
        /// Business country
        /// </summary>
        [DefaultValue(null), JsonName("country_business")]
        public string CountryBusiness
        {
            get { return countryBusiness; }
            set { Set(ref countryBusiness, value); }
        }

        /// <summary>
        /// Business state
        /// </summary>
        [DefaultValue(null), JsonName("state_business")]
        public string StateBusiness
        {
            get { return stateBusiness; }
            set { Set(ref stateBusiness, value); }
        }

        /// <summary>
        /// Department
        /// </summary>
        [DefaultValue(null), JsonName("department")]
        public string Department
        {
            get { return department; }
            set { Set(ref department, value); }
        }

        /// <summary>
        /// Position
        /// </summary>
        [JsonName("position"), DefaultValue(null)]
        public string Position
        {
            get { return position; }
            set { Set(ref position, value); }
        }

        /// <summary>
        /// Room number
        /// </summary>
        [JsonName("room_number"), DefaultValue(null)]
        public string RoomNumber
        {
            get { return roomNumber; }
            set { Set(ref roomNumber, value); }
        }

        /// <summary>
        /// Number of employees of respective company
        /// </summary>
        [DefaultValue(null), JsonName("number_of_employees")]
        public string NumberEmployees
        {
            get { return numberOfEmployees; }
            // The property name NumberEmployees differs from its key number_of_employees. The
            // JsonName attribute pins the key, so renaming the property does not change what is
            // sent or read.
            set { Set(ref numberOfEmployees, value); }
        }

        /// <summary>
        /// Business telephone 1
        /// </summary>
        [DefaultValue(null), JsonName("telephone_business1")]
        public string TelephoneBusiness1
        {
            get { return telephoneBusiness1; }
            set { Set(ref telephoneBusiness1, value); }
        }

        /// <summary>
        /// Business fax number
        /// </summary>
        [DefaultValue(null), JsonName("fax_business")]
        public string FaxBusiness
        {
            get { return faxBusiness; }
            set { Set(ref faxBusiness, value); }
        }

        /// <summary>
        /// Business cellular telephone number 1
        /// </summary>
        [JsonName("cellular_telephone1"), DefaultValue(null)]
        public string CellularTelephone1
        {
            get { return cellularPhone1; }
            // Reads cellularPhone1, so the getter and setter names do not match the field they
            // touch.
            set { Set(ref cellularPhone1, value); }
        }

        /// <summary>
        /// Business telephone 2
        /// </summary>
        [JsonName("telephone_business2"), DefaultValue(null)]
        public string TelephoneBusiness2
        {
            get { return telephoneBusiness2; }
            set { Set(ref telephoneBusiness2, value); }
        }

        /// <summary>
        /// Company telephone 
        /// </summary>
        [JsonName("telephone_company"), DefaultValue(null)]
        public string TelephoneCompany
        {
            get { return telephoneCompany; }
            set { Set(ref telephoneCompany, value); }
        }

        /// <summary>
        /// URL for your homepage
        /// </summary>
        [JsonName("url"), DefaultValue(null)]
        public string URL
        {
            get { return url; }
            // The homepage address is kept as a raw string and never parsed into a Uri, so
            // malformed text is accepted as is.
            set { Set(ref url, value); }
        }

        /// <summary>
        /// Userdefined instant messenger
        /// </summary>
        [DefaultValue(null), JsonName("instant_messenger1")]
        public string InstantMessenger1
        {
            get { return instantMessenger1; }
            set { Set(ref instantMessenger1, value); }
        }

        /// <summary>
        /// Profession
        /// </summary>
        [JsonName("profession"), DefaultValue(null)]
        public string Profession
        {
            get { return profession; }
            set { Set(ref profession, value); }
        }

        /// <summary>
        /// The date of birth as a JSON date value
        /// </summary>
        [JsonName("birthday"), DefaultValue(double.MinValue)]
        public double? JsonBirthday
        {
            get { return jsonBirthday; }
            // This raw number is what gets serialized as birthday. Setting it directly bypasses
            // the Birthday conversion, and callers may see double.MinValue (fresh instance), null
            // (cleared via Birthday) or a converted date value.
            set { Set(ref jsonBirthday, value); }
        }

        /// <summary>
        /// Helper property which controls the JsonBirthday field by converting the DateTime to a JSON date value
        /// </summary>
        [JsonIgnore]
        public DateTime Birthday
        {
            // Both null and double.MinValue map to DateTime.MinValue. The null test must come
            // first because a lifted comparison of null with double.MinValue is false, and the
            // short-circuit keeps the (double) cast from ever seeing null. Any other value is
            // handed to Tools.JsonDateToDateTime.
            get { return JsonBirthday == null || JsonBirthday == double.MinValue ? DateTime.MinValue : Tools.JsonDateToDateTime((double)JsonBirthday); }
            set
            {
                // Clearing writes null, not the double.MinValue default. For example, a fresh
                // instance has JsonBirthday equal to double.MinValue, while after Birthday =
                // DateTime.MinValue it is null, yet Birthday reads DateTime.MinValue in both
                // cases.
                if (value == DateTime.MinValue) { JsonBirthday = null; return; }

                // The converted number is assigned through the JsonBirthday property rather than
                // the field, so the write still passes through Set like every other property.
                JsonBirthday = Tools.DateTimeToJsonDate(value);
            }
        }

        /// <summary>
        /// Nickname
        /// </summary>
        [DefaultValue(null), JsonName("nickname")]
        public string Nickname
        {
            get { return nickname; }
            set { Set(ref nickname, value); }
        }

        /// <summary>
        /// Private telephone 1
        /// </summary>
        [DefaultValue(null), JsonName("telephone_home1")]
        public string TelephoneHome1
        {
            get { return telephoneHome1; }
            set { Set(ref telephoneHome1, value); }
        }

        /// <summary>
        /// Private telephone 2
        /// </summary>
        [DefaultValue(null), JsonName("telephone_home2")]
        public string TelephoneHome2
        {
            get { return telephoneHome2; }
            set { Set(ref telephoneHome2, value); }
        }

        /// <summary>
        /// Private street
        /// </summary>
        [JsonName("street_home"), DefaultValue(null)]
        public string StreetHome
        {
            get { return streetHome; }
            // Start of the home address block, which mirrors the business block field for field,
            // with _home keys in place of _business.
            set { Set(ref streetHome, value); }
        }

        /// <summary>
        /// Private postal code
        /// </summary>
        [JsonName("postal_code_home"), DefaultValue(null)]
        public string PostalCodeHome
        {
            get { return postalCodeHome; }
            set { Set(ref postalCodeHome, value); }
        }

        /// <summary>
        /// Private city
        /// </summary>
        [DefaultValue(null), JsonName("city_home")]
        public string CityHome
        {
            get { return cityHome; }
            set { Set(ref cityHome, value); }
        }

        /// <summary>
        /// Private state
        /// </summary>
        [DefaultValue(null), JsonName("state_home")]
        public string StateHome
        {
            get { return stateHome; }
            set { Set(ref stateHome, value); }
        }

        /// <summary>
        /// Private country
        /// </summary>
        [JsonName("country_home"), DefaultValue(null)]
        public string CountryHome
        {
            get { return countryHome; }
            set { Set(ref countryHome, value); }
        }

        /// <summary>
        /// Private fax number
        /// </summary>
        [JsonName("fax_home"), DefaultValue(null)]
        public string FaxHome
        {
            get { return faxHome; }
            set { Set(ref faxHome, value); }
        }

        /// <summary>
        /// Private cellular telephone number
        /// </summary>
        [DefaultValue(null), JsonName("cellular_telephone2")]
        public string CellularTelephone2
        {
            get { return cellularTelephone2; }
            set { Set(ref cellularTelephone2, value); }
        }

        /// <summary>
        /// Internet telephone number
        /// </summary>
        [JsonName("telephone_ip"), DefaultValue(null)]
        public string TelephoneIP
        {
            get { return telephoneIp; }
            // Reads telephoneIp, while the property capitalizes IP and the JSON key is
            // telephone_ip.
            set { Set(ref telephoneIp, value); }
        }

        /// <summary>
        /// 2nd e-mail address
        /// </summary>
        [DefaultValue(null), JsonName("email2")]
        public string Email2
        {
            get { return email2; }
            set { Set(ref email2, value); }
        }

        /// <summary>
        /// Married status of person
        /// </summary>
        [JsonName("marital_status"), DefaultValue(null)]
        public string MaritalStatus
        {
            get { return maritalStatus; }
            set { Set(ref maritalStatus, value); }
        }

        /// <summary>
        /// Wedding day of person as a JSON date value
        /// </summary>
        [DefaultValue(double.MinValue), JsonName("anniversary")]
        public double? JsonAnniversary
        {
            get { return jsonAnniversary; }
            // Raw number serialized as anniversary. It carries the same double.MinValue and null
            // absent states as JsonBirthday.
            set { Set(ref jsonAnniversary, value); }
        }

        /// <summary>
        /// Helper property which controls the JsonAnniversary field by converting the DateTime to a JSON date value
        /// </summary>
        [JsonIgnore]
        public DateTime Anniversary
        {
            // Mirrors the Birthday getter line for line, so a change to how absent or converted
            // dates are handled has to be made in both places to keep the two views consistent.
            get { return JsonAnniversary == null || JsonAnniversary == double.MinValue ? DateTime.MinValue : Tools.JsonDateToDateTime((double)JsonAnniversary); }
            set
            {
                // As with Birthday, DateTime.MinValue clears the value to null, not to the
                // double.MinValue default the field started with.
                if (value == DateTime.MinValue) { JsonAnniversary = null; return; }

                // Any other date goes through Tools.DateTimeToJsonDate and then the
                // JsonAnniversary setter, so the raw number and this view never hold separate
                // state.
                JsonAnniversary = Tools.DateTimeToJsonDate(value);
            }
        }

        /// <summary>
        /// 2nd instant messenger
        /// </summary>
        [JsonName("instant_messenger2"), DefaultValue(null)]
        public string InstantMessenger2
        {
            get { return instantMessenger2; }
            set { Set(ref instantMessenger2, value); }
        }

        /// <summary>
        /// Telephone number of assistent
        /// </summary>
        [DefaultValue(null), OXColumnID(568), JsonName("telephone_assistant")]
        public string TelephoneAssistant
        {
            get { return telephoneAssistant; }
            set { Set(ref telephoneAssistant, value); }
        }

        /// <summary>
        /// Telephone number of pager
        /// </summary>
        [DefaultValue(null), JsonName("telephone_pager")]
        public string TelephonePager
        {
            get { return telephonePager; }
            set { Set(ref telephonePager, value); }
        }

        /// <summary>
        /// Commentary
        /// </summary>
        [DefaultValue(null), JsonName("note")]
        public string Note
        {
            get { return note; }
            // Free text with no length or content rule applied here.
            set { Set(ref note, value); }
        }

        /// <summary>
        /// Image 1
        /// </summary>
        [JsonName("image1"), DefaultValue(null)]
        public string Image1
        {
            get { return image1; }
            // Setting Image1 does not touch Image1URL or NumberOfImages, so keeping those in step
            // is left to the caller.
            set { Set(ref image1, value); }
        }

        /// <summary>
        /// reference URL to the contact's image
        /// </summary>
        [DefaultValue(null), OXColumnID(606), JsonName("image1_url")]
        public string Image1URL
        {
            get { return image1URL; }
            set { Set(ref image1URL, value); }
        }

        /// <summary>
        /// Other street
        /// </summary>
        [DefaultValue(null), JsonName("street_other")]
        public string StreetOther
        {
            get { return streetOther; }
            // Third address block, with _other keys, built the same way as the business and home
            // blocks.
            set { Set(ref streetOther, value); }
        }

        /// <summary>
        /// Other postal code
        /// </summary>
        [JsonName("postal_code_other"), DefaultValue(null)]
        public string PostalCodeOther
        {
            get { return postalCodeOther; }
            set { Set(ref postalCodeOther, value); }
        }

        /// <summary>
        /// Other city
        /// </summary>
        [JsonName("city_other"), DefaultValue(null)]
        public string CityOther
        {
            get { return cityOther; }
            set { Set(ref cityOther, value); }
        }

        /// <summary>
        /// Other state
        /// </summary>
        [JsonName("state_other"), DefaultValue(null)]
        public string StateOther
        {
            get { return stateOther; }
            set { Set(ref stateOther, value); }
        }

        /// <summary>
        /// Other country
        /// </summary>
        [JsonName("country_other"), DefaultValue(null)]
        public string CountryOther
        {
            get { return countryOther; }
            set { Set(ref countryOther, value); }
        }

        /// <summary>
        /// Other telephone number
        /// </summary>
        [JsonName("telephone_other"), DefaultValue(null)]
        public string TelephoneOther
        {
            get { return telephoneOther; }
            set { Set(ref telephoneOther, value); }
        }

        /// <summary>
        /// Other fax number
        /// </summary>
        [JsonName("fax_other"), DefaultValue(null)]
        public string FaxOther
        {
            get { return faxOther; }
            set { Set(ref faxOther, value); }
        }

        /// <summary>
        /// 3rd e-mail address
        /// </summary>
        [DefaultValue(null), JsonName("email3")]
        public string Email3
        {
            get { return email3; }
            set { Set(ref email3, value); }
        }

        /// <summary>
        /// Telephone number of car
        /// </summary>
        [JsonName("telephone_car"), DefaultValue(null)]
        public string TelephoneCar
        {
            get { return telephoneCar; }
            set { Set(ref telephoneCar, value); }
        }

        /// <summary>
        /// The name of the spouse
        /// </summary>
        [DefaultValue(null), JsonName("spouse_name")]
        public string SpouseName
        {
            get { return spouseName; }
            set { Set(ref spouseName, value); }
        }

        /// <summary>
        /// Hearing impaired
        /// </summary>
        [DefaultValue(null), JsonName("telephone_ttytdd")]
        public string TelephoneTTYTDD
        {
            get { return telephoneTTYTDD; }
            // One of many telephone slots in this class. All of them are plain strings with no
            // format normalization, and each maps to its own telephone_* key.
            set { Set(ref telephoneTTYTDD, value); }
        }

        /// <summary>
        /// Sales volume
        /// </summary>
        [DefaultValue(null), JsonName("sales_volume")]
        public string SalesVolume
        {
            get { return salesVolume; }
            set { Set(ref salesVolume, value); }
        }

        /// <summary>
        /// Tax identification number
        /// </summary>
        [JsonName("tax_id"), DefaultValue(null)]
        public string TaxID
        {
            get { return taxID; }
            set { Set(ref taxID, value); }
        }

        /// <summary>
        /// Commercial register
        /// </summary>
        [DefaultValue(null), JsonName("commercial_register")]
        public string CommercialRegister
        {
            get { return commercialRegister; }
            set { Set(ref commercialRegister, value); }
        }

        /// <summary>
        /// Branches
        /// </summary>
        [JsonName("branches"), DefaultValue(null)]
        public string Branches
        {
            get { return branches; }
            set { Set(ref branches, value); }
        }

        /// <summary>
        /// Manager's name
        /// </summary>
        [JsonName("manager_name"), DefaultValue(null)]
        public string ManagerName
        {
            get { return managerName; }
            set { Set(ref managerName, value); }
        }

        /// <summary>
        /// Name of assistant
        /// </summary>
        [JsonName("assistant_name"), DefaultValue(null)]
        public string AssistentName
        {
            get { return assistantName; }
            // Reads assistantName and serializes as assistant_name, whatever the spelling of the
            // property name.
            set { Set(ref assistantName, value); }
        }

        /// <summary>
        /// Telephone number of telex
        /// </summary>
        [DefaultValue(null), JsonName("telephone_telex")]
        public string TelephoneTelex
        {
            get { return telephoneTelex; }
            set { Set(ref telephoneTelex, value); }
        }

        /// <summary>
        /// Number of children
        /// </summary>
        [DefaultValue(null), JsonName("number_of_children")]
        public string NumberOfChildren
        {
            get { return numberOfChildren; }
            // Numeric in meaning but stored as a string, like NumberEmployees, so no range check
            // or parsing happens here.
            set { Set(ref numberOfChildren, value); }
        }
    
        /// <summary>
        /// Personal images number.
        /// </summary>
        [OXColumnID(596), DefaultValue(int.MinValue), JsonName("number_of_images")]
        public int NumberOfImages
        {
            get { return numberOfImages; }
            // The DefaultValue(int.MinValue) attribute and the field initializer must agree. If
            // only one were changed, a fresh instance would no longer equal its declared default.
            set { Set(ref numberOfImages, value); }
        }

        /// <summary>
        /// Id of user object if the contact data was copied from existing user data
        /// </summary>
        [DefaultValue(int.MinValue), OXColumnID(524), JsonName("user_id")]
        public int UserID
        {
            get { return userID; }
            // Returns int.MinValue until a value is set, which marks that no user id has been
            // assigned.
            set { Set(ref userID, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield01")]
        public string Userfield01
        {
            get { return userfield01; }
            // Each Userfield property is an independent free-form slot bound to its own
            // userfieldNN key. The two-digit numbering in the key must stay zero-padded to match.
            set { Set(ref userfield01, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield02"), DefaultValue(null)]
        public string Userfield02
        {
            get { return userfield02; }
            set { Set(ref userfield02, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield03")]
        public string Userfield03
        {
            get { return userfield03; }
            set { Set(ref userfield03, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield04"), DefaultValue(null)]
        public string Userfield04
        {
            get { return userfield04; }
            set { Set(ref userfield04, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield05")]
        public string Userfield05
        {
            get { return userfield05; }
            set { Set(ref userfield05, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield06"), DefaultValue(null)]
        public string Userfield06
        {
            get { return userfield06; }
            set { Set(ref userfield06, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield07"), DefaultValue(null)]
        public string Userfield07
        {
            get { return userfield07; }
            set { Set(ref userfield07, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield08")]
        public string Userfield08
        {
            get { return userfield08; }
            set { Set(ref userfield08, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield09")]
        public string Userfield09
        {
            get { return userfield09; }
            set { Set(ref userfield09, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield10")]
        public string Userfield10
        {
            get { return userfield10; }
            set { Set(ref userfield10, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield11"), DefaultValue(null)]
        public string Userfield11
        {
            get { return userfield11; }
            set { Set(ref userfield11, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield12"), DefaultValue(null)]
        public string Userfield12
        {
            get { return userfield12; }
            set { Set(ref userfield12, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield13")]
        public string Userfield13
        {
            get { return userfield13; }
            set { Set(ref userfield13, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield14")]
        public string Userfield14
        {
            get { return userfield14; }
            set { Set(ref userfield14, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield15"), DefaultValue(null)]
        public string Userfield15
        {
            get { return userfield15; }
            set { Set(ref userfield15, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield16")]
        public string Userfield16
        {
            get { return userfield16; }
            set { Set(ref userfield16, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield17")]
        public string Userfield17
        {
            get { return userfield17; }
            set { Set(ref userfield17, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield18"), DefaultValue(null)]
        public string Userfield18
        {
            get { return userfield18; }
            set { Set(ref userfield18, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [DefaultValue(null), JsonName("userfield19")]
        public string Userfield19
        {
            get { return userfield19; }
            set { Set(ref userfield19, value); }
        }

        /// <summary>
        /// Free String field
        /// </summary>
        [JsonName("userfield20"), DefaultValue(null)]
        public string Userfield20
        {
            get { return userfield20; }
            // Last of the twenty free-form slots. There is no userfield21 key mapped in this
            // class.
            set { Set(ref userfield20, value); }
        }

        /// <summary>
        /// Distribution list
        /// </summary>
        [OXColumnID(592), JsonName("distribution_list"), DefaultValue(null)]
        public DistributionListMember[] DistributionList
        {
            get { return distributionList; }
            // Holds the member array under distribution_list. Assigning it does not update
            // NumberOfDistributionList.
            set { Set(ref distributionList, value); }
        }

        /// <summary>
        /// Number of distribution_list entries
        /// </summary>
        [OXColumnID(594), JsonName("number_of_distribution_list"), DefaultValue(int.MinValue)]
        public int NumberOfDistributionList
        {
            get { return numberOfDistributionList; }
            // Serialized separately as number_of_distribution_list. It stays int.MinValue unless
            // set explicitly, even when DistributionList holds entries.
            set { Set(ref numberOfDistributionList, value); }
        }
        #endregion
    }
}
