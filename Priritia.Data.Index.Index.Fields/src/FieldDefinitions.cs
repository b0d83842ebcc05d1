/*
 * Maps search field names to their definitions and to the Lucene analyzer each field is analyzed
 * with. A static constructor builds, once per process, a shared table of default definitions and a
 * three-entry list of catch-all definitions. Each instance layers its own override map on top, and
 * every lookup reads the override first and falls back to the default. Add and the default set are
 * run through GetAnalyzer to choose an analyzer, which goes into a per-field map given to the
 * PerFieldAnalyzerWrapper that GetAnalyzer() hands out. The IDictionary members show the union of
 * both maps, while every write goes to the overrides alone.
 */
namespace Priritia.Data.Index.Index.Fields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Priritia.Data.Index.Base.Lucene.Net.Analysis;

    using Lucene.Net.Analysis;
    using Lucene.Net.Analysis.Core;
    using Lucene.Net.Analysis.Miscellaneous;
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Documents;
    using Lucene.Net.Util;

    using Interop.Index;
    using FieldType = Interop.Index.FieldType;

    /// <summary>
    /// Provides access to all the search field definitions for the specified project.
    /// </summary>
    public class FieldDefinitions : IDictionary<string, IFieldDefinition>, IDisposable
    {
        #region Fields, immutable

        /// <summary>
        /// Shorthands for Lucene's stored and not-stored flags passed to FieldDefinition below.
        /// Every default except the content field is built with StoreYes, while the content field
        /// and both catch-all string fields use StoreNo.
        /// </summary>
        const Lucene.Net.Documents.Field.Store StoreYes = Lucene.Net.Documents.Field.Store.YES;
        const Lucene.Net.Documents.Field.Store StoreNo = Lucene.Net.Documents.Field.Store.NO;

        /// <summary>
        /// Default definitions keyed by FieldName and shared by every instance. The static
        /// constructor is the only code here that fills it, through AddFieldDefinitionToDefaults;
        /// instance members only read it, so a per-instance change goes into _fieldOverrides and
        /// shadows the entry here instead of replacing it.
        /// </summary>
        private static readonly Dictionary<string, IFieldDefinition> Defaults = new Dictionary<string, IFieldDefinition>();

        /// <summary>
        /// Catch-all definitions in a fixed order: content, all_string, all_string_wildcard.
        /// GetSearchAllFieldDefinitions hands this list out as it is.
        /// </summary>
        private static readonly List<IFieldDefinition> SearchAllFieldDefinitions = new List<IFieldDefinition>();

        /// <summary>
        /// Returned by GetSearchAllFieldDefinitionFor for search-all-able string fields that are
        /// not always searched with wildcards.
        /// </summary>
        private static readonly IFieldDefinition SearchAllStringFieldDefinition;

        /// <summary>
        /// Returned by GetSearchAllFieldDefinitionFor for search-all-able string fields whose
        /// IsAlwaysWildcardSearch is true.
        /// </summary>
        private static readonly IFieldDefinition SearchAllWildcardStringFieldDefinition;

        /// <summary>
        /// The lucene_content definition, the one definition held both in SearchAllFieldDefinitions
        /// and in Defaults, and the only one built with the stemming keyword processing type.
        /// </summary>
        private static readonly IFieldDefinition ContentFieldDefinition;
        #endregion

        #region Field definitions

        /// <summary>
        /// Field name constants used as dictionary keys. The trailing comments give a group.name
        /// form, but only the string value is ever used as a key. Several constants in different
        /// groups share a value (company, duration, genre, height, width), and constants that share
        /// a value all resolve to the single definition registered under that string.
        /// </summary>
        public static class Field
        {
            /// <summary>
            /// Names of the catch-all fields. Only LUCENE_CONTENT is registered in Defaults; the
            /// two all_string names exist only as entries of SearchAllFieldDefinitions.
            /// </summary>
            public const string LUCENE_CONTENT = "lucene_content";
            public const string SEARCH_ALL_STRING_WILDCARD = "all_string_wildcard";
            public const string SEARCH_ALL_STRING = "all_string";

            public const string GENERIC_FIELD_AUTHOR = "author"; //person.name
            public const string GENERIC_FIELD_CATEGORY = "category"; //person.category
            public const string GENERIC_FIELD_COMPANY = "company"; //general.company
            public const string GENERIC_FIELD_COMMENTS = "comments"; //general.comments
            public const string GENERIC_FIELD_DESCRIPTION = "description"; // general.description
            public const string GENERIC_FIELD_DATE = "date"; //general.date
            public const string GENERIC_FIELD_CREATIONDATE = "creationdate"; //general.creationdate 		
            public const string GENERIC_FIELD_SIZE = "size"; //general.size
            public const string GENERIC_FIELD_DISPLAYLOCATION = "displaylocation"; //general.displaylocation
            public const string GENERIC_FIELD_DISPLAYNAME = "displayname"; //general.displayname
            public const string GENERIC_FIELD_KEYWORDS = "keywords"; //general.keywords
            public const string GENERIC_FIELD_LANGUAGE = "language"; //general.language
            public const string GENERIC_FIELD_LOCATION = "location"; //general.location
            public const string GENERIC_FIELD_LINK = "link"; //general.link
            public const string GENERIC_FIELD_SHELLCOMMANDLINE = "shellcommandline"; // general.shellcommandline
            public const string GENERIC_FIELD_SUBJECT = "subject"; //general.subject
            public const string GENERIC_FIELD_SUMMARY = "summary"; //general.summary
            public const string GENERIC_FIELD_COPYRIGHT = "copyright"; //general.copyright
            public const string GENERIC_FIELD_TITLE = "title"; //general.title
            public const string GENERIC_FIELD_CONTACT = "contact";                           // general.contact
            public const string GENERIC_FIELD_VERSION = "version"; //general.version
            public const string GENERIC_FIELD_YEAR = "year"; //general.year
            public const string GENERIC_FIELD_ISREMOTE = "isremote"; //general.isremote
            public const string GENERIC_FIELD_IMPORTANCE = "importance";                     // general.importance
            public const string GENERIC_FIELD_SENSITIVITY = "sensitivity";                   // general.sensitivity


            /// <summary>
            /// Account and billing fields are all registered below as stored strings.
            /// </summary>
            public const string ACCOUNT_FIELD_NAME = "accountname"; //account.name
            public const string ACCOUNT_FIELD_EMAIL = "accountemail"; //account.email

            public const string BILLING_FIELD_INFORMATION = "billinginformation"; //billing.information
            public const string BILLING_FIELD_MILEAGE = "billingmileage"; //billing.mileage
            public const string BILLING_FIELD_COMPANY = "billingcompany"; //billing.company

            /// <summary>
            /// The period, meeting and task values carry their group prefix, so they cannot clash
            /// with other groups. The music, picture, movie and contact values carry none, which is
            /// where the shared values come from.
            /// </summary>
            public const string PERIOD_FIELD_STARTDATE = "periodstartdate"; //period.startdate
            public const string PERIOD_FIELD_ENDDATE = "periodenddate"; //period.enddate
            public const string PERIOD_FIELD_REMINDERDATE = "periodreminderdate"; //period.reminderdate
            public const string PERIOD_FIELD_ISRECURRING = "periodisrecurring"; //period.isrecurring
            public const string PERIOD_FIELD_RECURRENCESTARTDATE = "periodrecurrencestartdate"; //period.recurrencestartdate
            public const string PERIOD_FIELD_RECURRENCEENDDATE = "periodrecurrenceenddate"; //period.recurrenceenddate
            public const string PERIOD_FIELD_RECURRENCEPATTERN = "periodrecurrencepattern"; //period.recurrencepattern
            public const string PERIOD_FIELD_BUSYSTATUS = "periodbusystatus"; //period.busystatus

            public const string WEB_FIELD_DATEVISITED = "datevisited"; //web.datevisited

            public const string FILE_FIELD_EXTENSION = "extension"; //file.extension
            public const string FILE_FIELD_FILENAME = "filename"; //file.filename

            public const string MUSIC_FIELD_ALBUM = "album"; //music.album
            public const string MUSIC_FIELD_ARTIST = "artist"; //music.artist
            public const string MUSIC_FIELD_BITRATE = "bitrate"; //music.bitrate
            public const string MUSIC_FIELD_COMPOSER = "composer"; //music.composer
            public const string MUSIC_FIELD_DURATION = "duration"; //music.duration
            public const string MUSIC_FIELD_GENRE = "genre"; //music.genre
            public const string MUSIC_FIELD_TRACK = "track"; //music.track

            public const string PICTURE_FIELD_HEIGHT = "height"; //picture.height
            public const string PICTURE_FIELD_CAMERAMAKER = "cameramaker"; //picture.cameramaker
            public const string PICTURE_FIELD_CAMERAMODEL = "cameramodel"; //picture.cameramodel
            public const string PICTURE_FIELD_WIDTH = "width"; //picture.width

            /// <summary>
            /// MOVIE_FIELD_DURATION, MOVIE_FIELD_GENRE, MOVIE_FIELD_HEIGHT and MOVIE_FIELD_WIDTH
            /// repeat the values of the music and picture constants. A lookup through any of them
            /// therefore returns the music or picture definition, integer or string as registered
            /// there.
            /// </summary>
            public const string MOVIE_FIELD_DURATION = "duration"; //movie.duration
            public const string MOVIE_FIELD_FRAMESPERSECOND = "framespersecond"; //movie.framespersecond
            public const string MOVIE_FIELD_GENRE = "genre"; //movie.genre
            public const string MOVIE_FIELD_HEIGHT = "height"; //movie.height
            public const string MOVIE_FIELD_PRODUCER = "producer"; //movie.producer
            public const string MOVIE_FIELD_WIDTH = "width"; //movie.width

            public const string EMAIL_FIELD_DATERECEIVED = "datereceived"; // email.datereceived
            public const string EMAIL_FIELD_DATESENT = "datesent"; // email.datesent
            public const string EMAIL_FIELD_FLAG = "flag"; // email.flag
            public const string EMAIL_FIELD_FROM = "from"; // email.from
            public const string EMAIL_FIELD_HASATTACHMENT = "hasattachment"; // email.hasattachment
            public const string EMAIL_FIELD_ISATTACHMENT = "isattachment"; // email.isattachment
            public const string EMAIL_FIELD_ISMESSAGE = "ismessage"; // email.ismessage
            public const string EMAIL_FIELD_OFFLINE = "offline"; //email.offline
            public const string EMAIL_FIELD_SENDERPROFILE = "senderprofile"; // email.senderprofile
            public const string EMAIL_FIELD_THREAD = "thread"; //email.thread
            public const string EMAIL_FIELD_TO = "to"; //email.to
            public const string EMAIL_FIELD_TOCC = "tocc"; // oulook search folders use cc, bcc instead of tocc, tobcc
            public const string EMAIL_FIELD_TOBCC = "tobcc"; // oulook search folders use cc, bcc instead of tocc, tobcc
            public const string EMAIL_FIELD_RECEIVEDMAIL = "receivedmail"; // email.receivedmail
            public const string EMAIL_FIELD_SENTMAIL = "sentmail";                           // email.sentmail
            public const string EMAIL_FIELD_MESSAGECLASS = "messageclass";                   // email.messageclass

            /// <summary>
            /// Same value as GENERIC_FIELD_COMPANY, so a lookup through either constant reaches the
            /// one string definition registered for the generic group.
            /// </summary>
            public const string CONTACT_FIELD_COMPANY = "company"; // contact.company
            public const string CONTACT_FIELD_DEPARTMENT = "department"; // contact.department
            public const string CONTACT_FIELD_EMAIL1 = "email1"; // contact.email1
            public const string CONTACT_FIELD_EMAIL2 = "email2"; // contact.email2
            public const string CONTACT_FIELD_EMAIL3 = "email3";                             // contact.email3
            public const string CONTACT_FIELD_EMAIL4 = "email4";                             // contact.email4
            public const string CONTACT_FIELD_EMAIL5 = "email5"; // contact.email5
            public const string CONTACT_FIELD_INSTANTMESSAGINGID = "instantmessagingid";     // contact.instantmessagingid
            public const string CONTACT_FIELD_FIRSTNAME = "firstname"; // contact.firstname
            public const string CONTACT_FIELD_FULLNAME = "fullname";                         // contact.fullname
            public const string CONTACT_FIELD_GENDER = "gender"; // contact.gender
            public const string CONTACT_FIELD_HOMEADDRESSCITY = "homeaddresscity";           // contact.homeaddresscity
            public const string CONTACT_FIELD_HOMEADDRESSCOUNTRY = "homeaddresscountry";     // contact.homeaddresscountry
            public const string CONTACT_FIELD_HOMEADDRESSDISPLAY = "homeaddressdisplay";     // contact.homeaddressdisplay
            public const string CONTACT_FIELD_HOMEADDRESSPOSTALCODE = "homeaddresspostalcode";// contact.homeaddresspostalcode
            public const string CONTACT_FIELD_HOMEADDRESSSTATE = "homeaddressstate";         // contact.homeaddressstate
            public const string CONTACT_FIELD_HOMEADDRESSSTREET = "homeaddressstreet";       // contact.homeaddressstreet
            public const string CONTACT_FIELD_HOMEFAX = "homefax"; // contact.homefax
            public const string CONTACT_FIELD_INITIALS = "initials"; // contact.initials
            public const string CONTACT_FIELD_LASTNAME = "lastname"; // contact.lastname
            public const string CONTACT_FIELD_MIDNAME = "midname";                           // contact.midname
            public const string CONTACT_FIELD_NICKNAME = "nickname";                         // contact.nickname
            public const string CONTACT_FIELD_NOTES = "notes";                               // contact.notes
            public const string CONTACT_FIELD_OFFICELOCATION = "officelocation";             // contact.officelocation
            public const string CONTACT_FIELD_PHONECELL = "phonecell";                       // contact.phonecell
            public const string CONTACT_FIELD_PHONEHOME = "phonehome";                       // contact.phonehome
            public const string CONTACT_FIELD_PHONEPAGER = "phonepager";                     // contact.phonepager
            public const string CONTACT_FIELD_PHONEWORK = "phonework";                       // contact.phonework
            public const string CONTACT_FIELD_WEBPAGE = "webpage";                           // contact.webpage
            public const string CONTACT_FIELD_BLOGPAGE = "blogpage";                         // contact.blogpage
            public const string CONTACT_FIELD_WORKADDRESSCITY = "workaddresscity";           // contact.workaddresscity
            public const string CONTACT_FIELD_WORKADDRESSCOUNTRY = "workaddresscountry";     // contact.workaddresscountry
            public const string CONTACT_FIELD_WORKADDRESSDISPLAY = "workaddressdisplay";     // contact.workaddressdisplay
            public const string CONTACT_FIELD_WORKADDRESSPOSTALCODE = "workaddresspostalcode";// contact.workaddresspostalcode
            public const string CONTACT_FIELD_WORKADDRESSSTATE = "workaddressstate";         // contact.workaddressstate
            public const string CONTACT_FIELD_WORKADDRESSSTREET = "workaddressstreet";       // contact.workaddressstreet
            public const string CONTACT_FIELD_WORKFAX = "workfax";                           // contact.workfax
            public const string CONTACT_FIELD_WORKTITLE = "worktitle";                       // contact.worktitle
            public const string CONTACT_FIELD_WORKWEBPAGE = "workwebpage";                   // contact.workwebpage
            public const string CONTACT_FIELD_ASSISTANT = "assistant"; // contact.assistant
            public const string CONTACT_FIELD_MANAGER = "manager";                           // contact.manager
            public const string CONTACT_FIELD_SPOUSE = "spouse";                             // contact.spouse
            public const string CONTACT_FIELD_CHILDREN = "children";                         // contact.children
            public const string CONTACT_FIELD_CONTACTTYPE = "contacttype";                   // contact.contacttype

            public const string CONTACTLIST_FIELD_MEMBERS = "members"; // contactlist.members

            public const string MEETING_FIELD_ORGANIZER = "meetingorganizer"; // meeting.organizer
            public const string MEETING_FIELD_ATTENDEE = "meetingattendee"; // meeting.attendee
            public const string MEETING_FIELD_OPTIONALATTENDEE = "meetingoptionalattendee"; // meeting.optionalattendee
            public const string MEETING_FIELD_RESOURCE = "meetingresource";                  // meeting.resource
            public const string MEETING_FIELD_LOCATION = "meetinglocation"; // meeting.location
            public const string MEETING_FIELD_SERIEMASTER = "meetingseriemaster";            // meeting.seriemaster
            public const string MEETING_FIELD_LABEL = "meetinglabel";                        // meeting.label
            public const string MEETING_FIELD_STATUS = "meetingstatus";                      // meeting.status
            
            public const string TASK_FIELD_DUEDATE = "taskduedate"; // task.duedate
            public const string TASK_FIELD_COMPLETIONDATE = "taskcompletiondate"; // task.completiondate
            public const string TASK_FIELD_TOTALWORK = "tasktotalwork"; // task.totalwork
            public const string TASK_FIELD_ACTUALWORK = "taskactualwork";                    // task.actualwork
            public const string TASK_FIELD_PERCENTCOMPLETE = "taskpercentcomplete"; // task.percentcomplete
            public const string TASK_FIELD_OWNER = "taskowner"; // task.owner
            public const string TASK_FIELD_DELEGATOR = "taskdelegator"; // task.delegator
            public const string TASK_FIELD_ISTEAM = "taskisteam";                            // task.isteam
            public const string TASK_FIELD_OWNERSHIP = "taskownership";                      // task.ownership
            public const string TASK_FIELD_STATUS = "taskstatus"; // task.status

            /// <summary>
            /// System fields are all stored. The static constructor makes topic, issource,
            /// indexeddata, truncatedcontentsize, issubdocument and hassubdocument integers and
            /// sys_date a date, which sends each of them to the keyword analyzer; the rest are
            /// strings.
            /// </summary>
            public const string SYS_FIELD_SOURCEID = "sys_sourceid"; //sys.sourceid
            public const string SYS_FIELD_SUBSOURCEID = "subsourceid"; //sys.subsourceid
            public const string SYS_FIELD_TOPIC = "sys_topic"; //sys.topic
            public const string SYS_FIELD_URI = "sys_uri"; //sys.uri
            public const string SYS_FIELD_ISSOURCE = "sys_issource"; //sys.issource
            public const string SYS_FIELD_CONTENTTYPE = "sys_contenttype"; //sys.contenttype
            public const string SYS_FIELD_INDEXEDASCONTENTTYPE = "sys_indexedascontenttype"; //sys.indexedascontenttype
            public const string SYS_FIELD_INDEXEDDATA = "sys_indexeddata"; //sys.indexeddata
            public const string SYS_FIELD_DATE = "sys_date"; //sys.date
            public const string SYS_FIELD_HASH = "sys_hash"; //sys.hash
            public const string SYS_FIELD_TRUNCATEDCONTENTSIZE = "sys_truncatedcontentsize"; //sys.truncatedcontentsize
            public const string SYS_FIELD_ISSUBDOCUMENT = "sys_issubdocument"; //sys.issubdocument
            public const string SYS_FIELD_HASSUBDOCUMENT = "sys_hassubdocument"; //sys.hassubdocument
            public const string SYS_FIELD_SUBDOCUMENTCONTENTFORMAT = "sys_subdocumentcontentformat"; //sys.subdocumentcontentformat

            /// <summary>
            /// These names have no group.name note. They are registered as stored integers like the
            /// fields above, so they are looked up and analyzed the same way.
            /// </summary>
            public const string INTERNAL_FIELD_EMAILFOLDERTYPE = "internal_emailfoldertype";
            public const string INTERNAL_FIELD_ISPUBLICSTORE = "internal_ispublicstore";
            public const string INTERNAL_FIELD_ISDEFAULTSTORE = "internal_isdefaultstore";
            public const string INTERNAL_FIELD_CONTACTCLASS = "internal_contactclass";
            public const string INTERNAL_FIELD_ISPROTECTED = "internal_isprotected";
        }
        #endregion

        #region Fields, mutable

        /// <summary>
        /// Particular fields, as defined by IndexServer configs, can be overrided.
        /// The ones that are not overriden standard as per Defaults.
        /// </summary>
        private readonly Dictionary<string, IFieldDefinition> _fieldOverrides;
        /// <summary>
        /// Returned by GetAnalyzer only for string fields that are neither base-form nor
        /// case-sensitive, the fall-through case.
        /// </summary>
        private readonly LowercaseKeywordAnalyzer _lowercaseKeywordAnalyzer;
        /// <summary>
        /// The analyzer GetAnalyzer() hands out. It is built over _defaultAnalyzer and
        /// _fieldAnalyzers in the constructor and is disposed with this instance.
        /// </summary>
        private readonly PerFieldAnalyzerWrapper _perFieldAnalyzer;
        /// <summary>
        /// Field name to non-default analyzer. SetFieldAnalyzer writes real analyzers and
        /// UnSetFieldAnalyzer writes null, so a key that holds null means the name has no custom
        /// analyzer at present. Its initializer runs before the constructor body, so the map
        /// already exists when it is passed to the wrapper.
        /// </summary>
        private readonly Dictionary<string, Analyzer> _fieldAnalyzers = new Dictionary<string, Analyzer>();
        /// <summary>
        /// Built with LUCENE_30 and the largest MaxTokenLength an int allows, so in practice the
        /// token length limit never applies. It doubles as _defaultAnalyzer.
        /// </summary>
        private readonly StandardAnalyzer _standardAnalyzer;
        /// <summary>
        /// Emits the whole input as one token. GetAnalyzer uses it for date and numeric fields and
        /// for case-sensitive string fields.
        /// </summary>
        private readonly KeywordAnalyzer _keywordAnalyzer;
        /// <summary>
        /// Same object as _standardAnalyzer. SetFieldAnalyzer compares analyzers against it by
        /// reference to decide whether a field needs an entry of its own.
        /// </summary>
        private readonly Analyzer _defaultAnalyzer;
        /// <summary>
        /// Set by the first Dispose call, so that later calls release nothing a second time.
        /// </summary>
        private bool _disposed;
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of the class. The field initializers of Defaults and
        /// SearchAllFieldDefinitions run before this body, so both collections exist for the calls
        /// below. Every name passed to AddFieldDefinitionToDefaults must be unique: Dictionary.Add
        /// throws ArgumentException on a repeat, and an exception here fails the type's
        /// initialization, leaving FieldDefinitions unusable for the rest of the process.
        /// </summary>
        static FieldDefinitions()
        {
            // Add the default field definitions:
            ContentFieldDefinition = new FieldDefinition(Field.LUCENE_CONTENT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeStemming, StoreNo, true);
            // Both definitions go only into SearchAllFieldDefinitions, not Defaults. TryGetValue
            // therefore misses them by name, and GetFieldDefinition would create a default
            // definition for either.
            SearchAllStringFieldDefinition = new FieldDefinition(Field.SEARCH_ALL_STRING, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreNo, true);
            // Same shape as all_string except for the wildcard modifier. Both catch-all strings
            // use no keyword processing type, unlike the stemming content field.
            SearchAllWildcardStringFieldDefinition = new FieldDefinition(Field.SEARCH_ALL_STRING_WILDCARD, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModWildcardSearch, KeywordProcessingType.KeywordProcessingTypeNone, StoreNo, true);

            // The order of these three Add calls is the order that callers of
            // GetSearchAllFieldDefinitions see.
            SearchAllFieldDefinitions.Add(ContentFieldDefinition);
            SearchAllFieldDefinitions.Add(SearchAllStringFieldDefinition);
            SearchAllFieldDefinitions.Add(SearchAllWildcardStringFieldDefinition);

            // The content definition is also a default, so TryGetValue finds "lucene_content" by
            // name, while all_string and all_string_wildcard stay unknown to it.
            AddFieldDefinitionToDefaults(ContentFieldDefinition);

            // From here on each default is stored and passes false as its last argument, where the
            // three catch-all definitions pass true. The field type chosen for each entry decides
            // its analyzer: dates, integers and long integers go to the keyword analyzer in
            // GetAnalyzer, whatever their modifier.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_SOURCEID, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_SUBSOURCEID, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            // sys_uri, and file extension further on, use the NoBaseForm modifier, and sys_hash
            // uses NoLowerCaseOrBaseForm. They are the only defaults whose modifier is not None.
            // For such string fields the analyzer follows from the IsBaseForm and IsCaseSensitive
            // that the definition reports.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_URI, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNoBaseForm, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_TOPIC, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_ISSOURCE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_CONTENTTYPE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_INDEXEDASCONTENTTYPE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_INDEXEDDATA, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_DATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_HASH, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNoLowerCaseOrBaseForm, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_TRUNCATEDCONTENTSIZE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_ISSUBDOCUMENT, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_HASSUBDOCUMENT, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.SYS_FIELD_SUBDOCUMENTCONTENTFORMAT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Generic fields. Only date and creationdate (dates), size (long integer), and
            // isremote and importance (integers) are non-string. The rest are strings, so their
            // analyzer depends on IsBaseForm and IsCaseSensitive.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_AUTHOR, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_CATEGORY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_COMPANY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_COMMENTS, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_DESCRIPTION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_DATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_CREATIONDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            // The only FieldTypeLongInteger default. GetAnalyzer treats it like an integer, but
            // GetSearchAllFieldDefinitionFor reaches its default case for it and returns null.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_SIZE, FieldType.FieldTypeLongInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_DISPLAYLOCATION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_DISPLAYNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_KEYWORDS, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_LANGUAGE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_LOCATION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_LINK, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_SHELLCOMMANDLINE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_SUBJECT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_SUMMARY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_COPYRIGHT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_TITLE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_CONTACT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_VERSION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            // year is registered as a string, not as an integer, so it passes the type test in
            // GetSearchAllFieldDefinitionFor and gets a string field's analyzer, unlike the
            // numeric fields.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_YEAR, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_ISREMOTE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_IMPORTANCE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            // sensitivity is a string though importance just above is an integer. Changing either
            // type changes both its analyzer and whether GetSearchAllFieldDefinitionFor considers
            // it.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.GENERIC_FIELD_SENSITIVITY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.ACCOUNT_FIELD_NAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.ACCOUNT_FIELD_EMAIL, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            AddFieldDefinitionToDefaults(new FieldDefinition(Field.BILLING_FIELD_INFORMATION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.BILLING_FIELD_MILEAGE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.BILLING_FIELD_COMPANY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Period fields: five dates, the integers isrecurring and busystatus, and the string
            // recurrence pattern.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_STARTDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_ENDDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_REMINDERDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_ISRECURRING, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_RECURRENCESTARTDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_RECURRENCEENDDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_RECURRENCEPATTERN, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PERIOD_FIELD_BUSYSTATUS, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            AddFieldDefinitionToDefaults(new FieldDefinition(Field.WEB_FIELD_DATEVISITED, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // extension shares the NoBaseForm modifier with sys_uri. filename, right after it,
            // uses None.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.FILE_FIELD_EXTENSION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNoBaseForm, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.FILE_FIELD_FILENAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_ALBUM, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_ARTIST, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_BITRATE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_COMPOSER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            // Registered under "duration", which MOVIE_FIELD_DURATION also names, so the movie
            // constant resolves to this integer definition. genre below is shared with
            // MOVIE_FIELD_GENRE in the same way.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_DURATION, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_GENRE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MUSIC_FIELD_TRACK, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // height and width also serve MOVIE_FIELD_HEIGHT and MOVIE_FIELD_WIDTH, which share
            // their values.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PICTURE_FIELD_HEIGHT, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PICTURE_FIELD_CAMERAMAKER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PICTURE_FIELD_CAMERAMODEL, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.PICTURE_FIELD_WIDTH, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Only the two movie names that no other group uses are registered. Registering a
            // shared name again would make Defaults.Add throw during type initialization.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MOVIE_FIELD_FRAMESPERSECOND, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MOVIE_FIELD_PRODUCER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Email fields: dates for received and sent. Integers for flag, hasattachment,
            // isattachment, ismessage, offline, receivedmail and sentmail. Strings for the address
            // fields, thread, sender profile and message class.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_DATERECEIVED, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_DATESENT, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_FLAG, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_FROM, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_HASATTACHMENT, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_ISATTACHMENT, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_ISMESSAGE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_OFFLINE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_SENDERPROFILE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_THREAD, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_TO, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_TOCC, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_TOBCC, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_RECEIVEDMAIL, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_SENTMAIL, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.EMAIL_FIELD_MESSAGECLASS, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Contact registrations begin at department because CONTACT_FIELD_COMPANY shares its
            // value with GENERIC_FIELD_COMPANY, which is already registered above. contacttype, at
            // the end of the group, is its only integer.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_DEPARTMENT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_EMAIL1, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_EMAIL2, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_EMAIL3, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_EMAIL4, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_EMAIL5, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_INSTANTMESSAGINGID, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_FIRSTNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_FULLNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_GENDER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSCITY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSCOUNTRY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSDISPLAY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSPOSTALCODE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSSTATE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEADDRESSSTREET, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_HOMEFAX, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_INITIALS, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_LASTNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_MIDNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_NICKNAME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_NOTES, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_OFFICELOCATION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_PHONECELL, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_PHONEHOME, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_PHONEPAGER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_PHONEWORK, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WEBPAGE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_BLOGPAGE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSCITY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSCOUNTRY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSDISPLAY, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSPOSTALCODE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSSTATE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKADDRESSSTREET, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKFAX, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKTITLE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_WORKWEBPAGE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_ASSISTANT, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_MANAGER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_SPOUSE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_CHILDREN, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACT_FIELD_CONTACTTYPE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            AddFieldDefinitionToDefaults(new FieldDefinition(Field.CONTACTLIST_FIELD_MEMBERS, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // seriemaster and status are the integer meeting fields; the other meeting fields are
            // strings.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_ORGANIZER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_ATTENDEE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_OPTIONALATTENDEE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_RESOURCE, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_LOCATION, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_SERIEMASTER, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_LABEL, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.MEETING_FIELD_STATUS, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Task fields: two dates, strings for owner and delegator, and integers for total and
            // actual work, percent complete, isteam, ownership and status.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_DUEDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_COMPLETIONDATE, FieldType.FieldTypeDate, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_TOTALWORK, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_ACTUALWORK, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_PERCENTCOMPLETE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_OWNER, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_DELEGATOR, FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_ISTEAM, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_OWNERSHIP, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.TASK_FIELD_STATUS, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));

            // Internal fields are all stored integers, so each one maps to the keyword analyzer.
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.INTERNAL_FIELD_EMAILFOLDERTYPE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.INTERNAL_FIELD_ISPUBLICSTORE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.INTERNAL_FIELD_ISDEFAULTSTORE, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.INTERNAL_FIELD_CONTACTCLASS, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
            AddFieldDefinitionToDefaults(new FieldDefinition(Field.INTERNAL_FIELD_ISPROTECTED, FieldType.FieldTypeInteger, KeywordProcessingModifier.KeywordProcessingModNone, KeywordProcessingType.KeywordProcessingTypeNone, StoreYes, false));
        }

        /// <summary>
        /// Keys the entry by the definition's own FieldName. It is private and is called only from
        /// the static constructor, so Defaults is complete before any instance exists.
        /// </summary>
        private static void AddFieldDefinitionToDefaults(IFieldDefinition fieldDefinition)
        {
            Defaults.Add(fieldDefinition.FieldName, fieldDefinition);
        }

        /// <summary>
        /// Builds the three analyzers, then the wrapper, then registers the default analyzers. The
        /// order matters because SetFieldAnalyzer compares GetAnalyzer's result with
        /// _defaultAnalyzer by reference. Run before these assignments, both would still be null,
        /// the comparison would match for every field, and no field would get the keyword analyzers
        /// it needs.
        /// </summary>
        public FieldDefinitions()
        {
            _standardAnalyzer = new StandardAnalyzer(LuceneVersion.LUCENE_30) { MaxTokenLength = Int32.MaxValue };
            _keywordAnalyzer = new KeywordAnalyzer();
            _lowercaseKeywordAnalyzer = new LowercaseKeywordAnalyzer();

            // The default is the standard analyzer, so _fieldAnalyzers only needs entries for
            // fields whose definition picks one of the two keyword analyzers.
            _defaultAnalyzer = this._standardAnalyzer;
            // The wrapper is given _fieldAnalyzers itself, which is still empty here. Its entries
            // are written afterwards by SetDefaultFieldAnalyzers, and later by Add and Clear.
            _perFieldAnalyzer = new PerFieldAnalyzerWrapper(_defaultAnalyzer, _fieldAnalyzers);

            // Starts empty for each instance, so a new instance sees only the defaults until Add,
            // the indexer, SetWildcardFields or GetFieldDefinition put entries here.
            _fieldOverrides = new Dictionary<string, IFieldDefinition>();

            // Walks every default and records the analyzer it needs. For example, sys_date is a
            // date, so it gets _keywordAnalyzer, which differs from _defaultAnalyzer and is stored
            // under "sys_date".
            SetDefaultFieldAnalyzers();
        }
        #endregion

        #region Methods

        /// <summary>
        /// True as soon as anything sits in _fieldOverrides. That includes definitions
        /// GetFieldDefinition made for unknown names and entries written by SetWildcardFields or
        /// the indexer, not only those passed to Add.
        /// </summary>
        public bool HasDefinitionOverrides
        {
            get
            {
                return _fieldOverrides.Count > 0;
            }
        }

        /// <summary>
        /// Returns both maps to their just-constructed state, and the steps must run in this order.
        /// Analyzer entries are nulled while the override keys can still be enumerated, then the
        /// overrides are dropped, and only then are the default analyzers reapplied. That way a
        /// name that overrode a default, such as "sys_hash", ends up with the default's analyzer
        /// rather than the null written by the loop.
        /// </summary>
        public void Clear()
        {
            // UnSetFieldAnalyzer writes to _fieldAnalyzers, not to _fieldOverrides, so the keys
            // being enumerated do not change during the loop.
            foreach (var fieldName in _fieldOverrides.Keys)
            {
                UnSetFieldAnalyzer(fieldName);
            }
            _fieldOverrides.Clear();
            SetDefaultFieldAnalyzers();
        }

        /// <summary>
        /// Iterates Defaults in whatever order the dictionary yields. The order does not matter,
        /// because each name is written only once.
        /// </summary>
        private void SetDefaultFieldAnalyzers()
        {
            foreach (var fieldDefinition in Defaults.Values)
            {
                SetFieldAnalyzer(fieldDefinition.FieldName, fieldDefinition);
            }
        }

        /// <summary>
        /// Throws ArgumentException if the key already has an override, or ArgumentNullException
        /// for a null key. Either happens before SetFieldAnalyzer, so a failed call leaves the
        /// analyzer map untouched. A key that exists only in Defaults is accepted and from then on
        /// shadows the default. The analyzer is registered under key, not under value.FieldName.
        /// </summary>
        public void Add(string key, IFieldDefinition value)
        {
            _fieldOverrides.Add(key, value);
            SetFieldAnalyzer(key, value);
        }

        /// <summary>
        /// Determines the analyzer based on the field definition and adds it to the per field analyzer.
        /// </summary>
        /// <param name="fieldDefinition"></param>
        private void SetFieldAnalyzer(string fieldName, IFieldDefinition fieldDefinition)
        {
            // Example: an integer field such as "taskstatus" gets _keywordAnalyzer and takes the
            // first branch, so it is stored in the map. A string field whose definition reports
            // IsBaseForm gets _standardAnalyzer, the same object as _defaultAnalyzer, and takes
            // the else branch.
            var analyzer = GetAnalyzer(fieldDefinition);
            // The wrapper already sends unmapped fields to _defaultAnalyzer, so only non-default
            // choices are registered; a default choice clears the mapping an earlier definition of
            // that name (such as an overridden default) left. The comparison is by reference. It
            // holds because GetAnalyzer only returns the instances built in the constructor.
            if (analyzer != _defaultAnalyzer)
            {
                // The indexer assignment replaces any earlier entry for the name. Re-running the
                // defaults or overriding a default therefore never throws here.
                this._fieldAnalyzers[fieldName] = analyzer;
            }
            else
            {
                UnSetFieldAnalyzer(fieldName);
            }
        }

        /// <summary>
        /// Always returns one of the three analyzers created in the constructor and never builds a
        /// new one; SetFieldAnalyzer's reference comparison depends on that.
        /// </summary>
        private Analyzer GetAnalyzer(IFieldDefinition fieldDefinition)
        {
            // Order decides the result. The type is tested before the keyword flags, so a date,
            // integer or long integer field gets the keyword analyzer whatever its modifiers.
            if (fieldDefinition.FieldType == FieldType.FieldTypeDate ||
                fieldDefinition.FieldType == FieldType.FieldTypeInteger ||
                fieldDefinition.FieldType == FieldType.FieldTypeLongInteger)
            {
                // Standard analyzer would cut this.
                return this._keywordAnalyzer;
            }
            // Base form is tested before case sensitivity, so a definition reporting both gets the
            // standard analyzer.
            if (fieldDefinition.IsBaseForm)
            {
                return this._standardAnalyzer;
            }
            // A case-sensitive string keeps its whole value as one unaltered token.
            if (fieldDefinition.IsCaseSensitive)
            {
                return this._keywordAnalyzer;
            }

            // What is left: strings that are neither base-form nor case-sensitive. This is the
            // only path that returns LowercaseKeywordAnalyzer.
            return this._lowercaseKeywordAnalyzer;
        }

        /// <summary>
        /// Writes a null entry instead of removing the key, so the name stays in _fieldAnalyzers
        /// with no analyzer. If the name had no entry, one holding null is created.
        /// </summary>
        private void UnSetFieldAnalyzer(string fieldName)
        { 
            // overriden analyzers removed if a new search object is used by the same main process.
            _fieldAnalyzers[fieldName] = null;
        }

        /// <summary>
        /// Returns the base analyzer and internally used custom analyzers for each field that uses a custom analyzer.
        /// Not 100% sure this is thread safe! Better to clone FieldDefinitions.
        /// </summary>
        /// <returns></returns>
        public Analyzer GetAnalyzer()
        {
            // Returns the same wrapper on every call, not a new one. It belongs to this instance,
            // and Dispose disposes it.
            return _perFieldAnalyzer;
        }

        /// <summary>
        /// Overrides win. The || short-circuits, so Defaults is consulted only when _fieldOverrides
        /// has no entry, and that second call then sets value. When neither map has the key, the
        /// result is false and value is null.
        /// </summary>
        public bool TryGetValue(string key, out IFieldDefinition value)
        {
            return _fieldOverrides.TryGetValue(key, out value) || Defaults.TryGetValue(key, out value);
        }

        /// <summary>
        /// Unlike the indexer, never fails for an unknown name. Known names come back through
        /// TryGetValue, so an override still shadows its default.
        /// </summary>
        public IFieldDefinition GetFieldDefinition(string fieldName)
        {
            IFieldDefinition fieldDefinition;

            if (TryGetValue(fieldName, out fieldDefinition))
            {
                return fieldDefinition;
            }
            else  // default keyword processing is applied.
            {
                // The new definition is cached in _fieldOverrides, so repeated calls return the
                // same object, and ContainsKey, Count and HasDefinitionOverrides see it. Unlike
                // Add, this path writes no analyzer entry for the name.
                fieldDefinition = FieldDefinition.MakeDefaultFieldDefinition(fieldName);
                _fieldOverrides.Add(fieldName, fieldDefinition);
                return fieldDefinition;
            }
        }

        /// <summary>
        /// Chooses which catch-all string definition a field is also tied to, or null for none. A
        /// null argument fails at the FieldType read.
        /// </summary>
        public IFieldDefinition GetSearchAllFieldDefinitionFor(IFieldDefinition particularFieldDefinition)
        {
            // Only string fields go on. Date, integer and every other type, long integer included,
            // return null at once.
            switch (particularFieldDefinition.FieldType)
            {
                case FieldType.FieldTypeDate:
                    return null;
                case FieldType.FieldTypeInteger:
                    return null;
                case FieldType.FieldTypeString:
                    break;
                default:
                    return null;
            }

            // Fields whose definition says they are not search-all-able get no catch-all, whatever
            // their wildcard setting.
            if (!particularFieldDefinition.IsSearchAllAble)
            {
                return null;
            }
            // Wildcard takes precedence: a search-all-able string field with
            // IsAlwaysWildcardSearch gets all_string_wildcard, and any other gets all_string. Both
            // results are the shared static instances, not copies.
            if (particularFieldDefinition.IsAlwaysWildcardSearch)
            {
                return SearchAllWildcardStringFieldDefinition;
            }

            return SearchAllStringFieldDefinition;
        }
        
        /// <summary>
        /// The default field definitions can be configured globally, this concerns the lucene_content field nd the allstring/all_string_wildcard fields.
        /// After this definition is set, a new search must be setup with NewSearchFilter.
        /// </summary>
        /// <param name="processingType"></param>
        /// <param name="processingModifier"></param>
        public void SetGlobalKeywordProcessing(KeywordProcessingType processingType, KeywordProcessingModifier processingModifier)
        {
            // A static call that takes nothing from this instance, so it does not touch
            // _fieldOverrides or _fieldAnalyzers. Whatever it changes is held by FieldDefinition,
            // not by this object.
            FieldDefinition.SetGlobalKeywordProcessing(processingType, processingModifier);
        }

        /// <summary>
        /// Marks each named field for wildcard search and leaves each as an override, whether the
        /// name was known or not. A null fieldNames throws when the loop starts, and an empty
        /// sequence changes nothing.
        /// </summary>
        public void SetWildcardFields(IEnumerable<string> fieldNames, bool isLeadingWildcard)
        {
            foreach (string fieldName in fieldNames)
            {
                IFieldDefinition fieldDefinition;

                // For a known name, the current definition (override or default) is cloned, and
                // the flag is set on the clone. The definition in Defaults is static and shared by
                // all instances, and it is not the object passed to
                // KeywordProcessingModifierSetFlags. An unknown name gets a fresh default
                // definition.
                FieldDefinition newFieldDefinition = TryGetValue(fieldName, out fieldDefinition) ? fieldDefinition.Clone() : FieldDefinition.MakeDefaultFieldDefinition(fieldName);

                newFieldDefinition.KeywordProcessingModifierSetFlags(KeywordProcessingModifier.KeywordProcessingModWildcardSearch, isLeadingWildcard);

                // Removing first lets the Add below replace an existing override, where Add alone
                // would throw. The analyzer map is not recomputed here, so the field keeps the
                // analyzer it had.
                if (_fieldOverrides.ContainsKey(fieldName))
                {
                    _fieldOverrides.Remove(fieldName);
                }
                _fieldOverrides.Add(newFieldDefinition.FieldName, newFieldDefinition);
            }
        }
        #endregion

        #region IDictionary

        /// <summary>
        /// Union compares whole key/value pairs. A name whose override does not equal its default
        /// is therefore yielded twice, once for each map, with the override first. Count and Keys
        /// union keys only and list such a name once.
        /// </summary>
        public IEnumerator<KeyValuePair<string, IFieldDefinition>> GetEnumerator()
        {
            return _fieldOverrides.Union(Defaults).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration takes the same union as the generic one.
            return GetEnumerator();
        }

        public void Add(KeyValuePair<string, IFieldDefinition> item)
        {
            // Same path as Add(key, value), including the duplicate check and the analyzer
            // registration.
            Add(item.Key, item.Value);
        }

        public bool Contains(KeyValuePair<string, IFieldDefinition> item)
        {
            // Checks the pair in each map separately. The pair of a default that an override
            // shadows still reports true, though the indexer returns the override for that key.
            return _fieldOverrides.Contains(item) || Defaults.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, IFieldDefinition>[] array, int arrayIndex)
        {
            // Always throws. Framework code that copies an ICollection through CopyTo, such as new
            // List<T>(this) or ToList(), therefore throws on this type. foreach and LINQ operators
            // that only enumerate work.
            throw new NotSupportedException();
        }

        public bool Remove(KeyValuePair<string, IFieldDefinition> item)
        {
            // Only the key is used, so a pair whose value differs from the stored override still
            // removes it. Defaults are never removed, so after an override of a default name goes,
            // the default answers again. The analyzer map is left as it is.
            return _fieldOverrides.Remove(item.Key);
        }

        public bool Remove(string key)
        {
            // Returns false for a name that is only a default, though ContainsKey is true for that
            // name both before and after the call.
            return _fieldOverrides.Remove(key);
        }

        public int Count
        {
            // Counts distinct names across both maps, so an override of a default counts once. The
            // union is rebuilt on every read.
            get { return _fieldOverrides.Keys.Union(Defaults.Keys).Count(); }
        }

        public bool IsReadOnly
        {
            // Writes are allowed, but they land only in _fieldOverrides.
            get { return false; }
        }

        public bool ContainsKey(string key)
        {
            // True for any default name, even on a fresh instance with no overrides.
            return _fieldOverrides.ContainsKey(key) || Defaults.ContainsKey(key);
        }

        public IFieldDefinition this[string key]
        {
            // An override shadows the default. For a name in neither map, Defaults[key] throws
            // KeyNotFoundException, whereas GetFieldDefinition creates a definition instead.
            get { return _fieldOverrides.TryGetValue(key, out var value) ? value : Defaults[key]; }
            // Writes only the override map and replaces an existing entry without throwing, unlike
            // Add. No analyzer entry is written or changed for the key.
            set { _fieldOverrides[key] = value; }
        }

        public ICollection<string> Keys
        {
            // Builds a new list on every read. Changes to the list do not reach this object, and
            // later changes to this object do not reach the list.
            get { return _fieldOverrides.Keys.Union(Defaults.Keys).ToList(); }
        }

        public ICollection<IFieldDefinition> Values
        {
            // Values are unioned by equality of the definitions, so an override and the default it
            // shadows both appear unless they compare equal. The list can therefore be longer than
            // Count.
            get { return _fieldOverrides.Values.Union(Defaults.Values).ToList(); }
        }
        #endregion

        public IList<IFieldDefinition> GetSearchAllFieldDefinitions()
        {
            // Returns the static list itself, typed as IList, so any change a caller makes is seen
            // by every instance and by later calls. Left unchanged, it holds the three catch-all
            // definitions in the order the static constructor added them.
            return SearchAllFieldDefinitions;
        }

        #region Disposable Pattern

        /// <summary>
        /// Only the first call does any work. With alsoDisposeManaged false nothing is released,
        /// yet the instance is still marked disposed, so a later Dispose() releases nothing either.
        /// _defaultAnalyzer is not disposed separately because it is the same object as
        /// _standardAnalyzer. Neither _fieldOverrides nor the static tables are touched.
        /// </summary>
        protected virtual void Dispose(bool alsoDisposeManaged)
        {
            if (_disposed)
            {
                return;
            }

            if (alsoDisposeManaged)
            {
                // The three analyzers the wrapper can delegate to are disposed first, then the
                // wrapper itself. GetAnalyzer() keeps returning the disposed wrapper afterwards.
                _keywordAnalyzer.Dispose();
                _standardAnalyzer.Dispose();
                _lowercaseKeywordAnalyzer.Dispose();
                _perFieldAnalyzer.Dispose();
            }

            _disposed = true;
        }

        public void Dispose()
        {
            // Runs the managed cleanup. The class declares no finalizer, so SuppressFinalize only
            // matters for a derived type that declares one, and it stops that finalizer from
            // running the cleanup again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
