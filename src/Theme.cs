/*
 * Defines a fixed set of parody show themes. Each theme pairs a composer object with a table of
 * logo texts and a table of captioned quotes. Logo entries stay as raw '|'-separated strings and
 * are split into up to four parts each time a Logo property is read. Quote entries are split once
 * in the constructor into name, age and text. Two settable indexes pick the current logo and
 * quote, and modulo wraps them so callers can keep incrementing. Every theme is a static read-only
 * instance, so all callers share the same objects and index state.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace DalsaRio
{
    /// <summary>
    /// Instances are reached only through the static fields below, so a LogoIndex or SayingIndex
    /// set by one caller is seen by every other caller of the same theme.
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// Set once by the constructor and only handed out; this class calls none of its members,
        /// so which composer goes with which tables is decided solely by the static initializers
        /// below.
        /// </summary>
        public ThemeComposer Composer { get; private set; }

        /// <summary>
        /// Each entry is one logo written as parts separated by '|'. Parts after the fourth exist
        /// in the string but no property exposes them.
        /// </summary>
        public string[] Logos { get; private set; }

        /// <summary>
        /// Free-running counter: any non-negative value works because CurrentLogo wraps it with
        /// modulo. For example, 14 on the 13-entry MittenImDreck table gives 14 % 13 = 1, the
        /// second logo. A negative value leaves a negative remainder, and the array access throws.
        /// </summary>
        public int LogoIndex { get; set; }

        /// <summary>
        /// Re-splits the selected entry on every read, so Logo1 through Logo4 each repeat the
        /// split; "mitten|im|ZOO!" becomes three parts. An empty Logos array would make the modulo
        /// throw DivideByZeroException.
        /// </summary>
        string[] CurrentLogo => Logos[LogoIndex % Logos.Length].Split('|');

        /// <summary>
        /// String.Split always returns at least one element, so this never returns null. A logo
        /// with no '|', such as "Die Geissböck", comes back whole here.
        /// </summary>
        public string Logo1 => CurrentLogo.Length > 0 ? CurrentLogo[0] : null;

        /// <summary>
        /// Null when the entry has a single part, as for all three DieGeissboeck logos, so anything
        /// that lays out a second line must accept null.
        /// </summary>
        public string Logo2 => CurrentLogo.Length > 1 ? CurrentLogo[1] : null;

        /// <summary>
        /// Third part or null. "Goodbye|Germany" gives null here, while "Bauer|sucht|Frau" gives
        /// "Frau".
        /// </summary>
        public string Logo3 => CurrentLogo.Length > 2 ? CurrentLogo[2] : null;

        /// <summary>
        /// Only the Topmodel logos have four parts, so this is the one table where it is non-null.
        /// Every other table shown here has one to three parts and yields null.
        /// </summary>
        public string Logo4 => CurrentLogo.Length > 3 ? CurrentLogo[3] : null;

        /// <summary>
        /// Filled once by the constructor from "Name|Age|Saying" strings. Age stays text, so values
        /// such as "57+" or an empty field come through unchanged.
        /// </summary>
        public (string Name, string Age, string Saying)[] Sayings { get; private set; }
        
        /// <summary>
        /// Wraps like LogoIndex: with the three GoodbyeGermany sayings, 7 % 3 = 1 picks the second
        /// quote. A negative value throws on the array access.
        /// </summary>
        public int SayingIndex { get; set; }

        (string Name, string Age, string Saying) CurrentSaying => Sayings[SayingIndex % Sayings.Length];

        /// <summary>
        /// Name, Age and Saying each re-read the current tuple. If SayingIndex changes between
        /// reads, a caller can combine fields from different quotes.
        /// </summary>
        public string Name => CurrentSaying.Name;

        /// <summary>
        /// May be an empty string, as for every entry written with "||" between the name and the
        /// text.
        /// </summary>
        public string Age => CurrentSaying.Age;

        /// <summary>
        /// Returned verbatim, including escaped quotation marks and control characters such as the
        /// trailing line breaks or tab in some entries, because parsing splits only on '|'.
        /// </summary>
        public string Saying => CurrentSaying.Saying;
        
        /// <summary>
        /// Compares the text field only, using default ordinal string equality. A difference in
        /// case, spacing or a typographic character makes it false. A text stored twice behaves the
        /// same as one stored once.
        /// </summary>
        public bool HasSaying(string saying) => Sayings.Select(tuple => tuple.Saying).Contains(saying);

        /// <summary>
        /// Joins name and age with '|' on both sides so the pair is compared as a single key. A
        /// name with age "31" matches only the stored key for that name with "31", not the same
        /// name with another age. Passing two empty strings matches "||#DeinHashtag".
        /// </summary>
        public bool HasNameAndAge(string name, string age) => Sayings.Select(tuple => tuple.Name + "|" + tuple.Age).Contains(name + "|" + age);

        /// <summary>
        /// Logos are kept as given, while sayings are parsed eagerly through ToArray. A malformed
        /// saying therefore fails here, while the static field is being initialized, rather than on
        /// the first read.
        /// </summary>
        public Theme(ThemeComposer composer, string[] logos, string[] sayings)
        {
            Composer = composer;
            // Stored unparsed; splitting of logo entries happens later, in CurrentLogo, on each
            // access.
            Logos = logos;
            // Select on a null array throws ArgumentNullException. This is why each saying table
            // must already be initialized when the Theme field that uses it runs.
            Sayings = sayings.Select(saying =>
            {
                // Splits on every '|', so a separator typed inside a name or text would shift the
                // later fields out of place.
                string[] parts = saying.Split('|');
                // Needs at least three parts, so an entry with fewer than two '|' throws
                // IndexOutOfRangeException; parts after the third are dropped. This runs in a
                // static initializer, so such a failure surfaces as TypeInitializationException
                // and makes every theme unreachable, not just the faulty one.
                return (parts[0], parts[1], parts[2]);
            }).ToArray();
        }
        
        #region Private
        #region Schwiegersohn gebucht
        /// <summary>
        /// Two-part entries, so Logo3 and Logo4 stay null for this theme. With 18 entries, a
        /// LogoIndex of 18 wraps back to the first one.
        /// </summary>
        static readonly string[] SchwiegersohnGebuchtLogos =
        {
            "Schwiegersohn|gebucht",
            "Schwiegersohn|verführt",
            "Schwiegertochter|gebumst",
            "Schwiegertochter|verführt",
            "Schwiegertochter|gefunden",
            "Schwiegertochter|genagelt",
            "Schwiegertochter|geknallt",
            "Schwiegerbacke|geknallt",
            "Schwiegereltern|gesucht",
            "Schwiegereltern|gefunden",
            "Schwiegereltern|beklaut",
            "Schwiegeroma|verstört",
            "Schwiegeropa|gesucht",
            "Schwiegervater|gestört",
            "Schwiegermutter|verführt",
            "Schwiegermutter|gesucht",
            "Schwiegermutter|geangelt",
            "Schwiegermutter|beklaut"
        };

        /// <summary>
        /// Some names appear with several different ages, and HasNameAndAge treats each
        /// name-and-age pair as a separate key. Entries naming two people leave the age field
        /// empty.
        /// </summary>
        static readonly string[] SchwiegersohnGebuchtSayings =
        {
            "Beate|31|wünscht sich einen bayerischen Lausbub",
            "Ingo|21|will seine Nudel für sich behalten",
            "Charnett|50|hätte gerne ihr Bier ausgetrunken",
            "Daniel|24|sucht eine Schmusekatze",
            "Peer|30|hat extra Deo benutzt",
            "Christian|33|duldet keine Nebenbuhler",
            "Ingo|23|packt die Gelegenheit beim Schopfe",
            "Andreas|34|will sein Leben mit einer Frau teilen",
            "Margarethe|72|achtet auf die Gürtellinie",
            "Benjamin|36|hofft auf viele Liebesbriefe",
            "Günter|41|hat gleich beim 1. Mal eingelocht",
            "Petra|45|verwirrte Hausfrau",
            "Klaus|53|mag spritzige Abenteuer",
            "Regina|53|hat noch alle Trümpfe im Ärmel",
            "Beate|27|leidenschaftliche Hobbymalerin",
            "Maik|30|sächsisches Schleckermäulchen",
            "Irene & Beate||möchten es langsam angehen lassen",
            "Almut|33|mag Berliner Kuschelbären",
            "Christian|33|Karaokesänger mit Leib und Seele",
            "Ingo|25|legt gerne Hand an",
            "Claudia|37|hat Achims Darm erkundet",
            "Marco|35|freut sich auf das Baby",
            "Beate|30|will als Sissi die Männer begeistern",
            "Peer|30|hat ein Auge auf Beate geworfen",
            "Andre|36|segelt noch allein durchs Leben",
            "Irene & Beate||fahren sonst nie oben ohne",
            "Beate|31|hatte einen Affen sitzen",
            "Margit|54|hat nichts gegen alten Krautsalat",
            "Guido & Heiko||sind auf der Hut vor Energieräubern",
            "Beate|33|mag lieber Chips aus der Tüte",
            "Lothar|55|teilt seine Eier gern",
            "Ingo|39|kommt mit einem blauen Augo davon"
        };
        
        /// <summary>
        /// Static field initializers run in textual order, so this field must stay below its two
        /// tables. Placed above them, it would receive null arrays, and the constructor would throw
        /// during type initialization.
        /// </summary>
        public static readonly Theme SchwiegersohnGebucht = new Theme(new SchwiegersohnGebuchtThemeComposer(), SchwiegersohnGebuchtLogos, SchwiegersohnGebuchtSayings);
        #endregion

        #region Mitten im Dreck
        /// <summary>
        /// Three-part entries, 13 in all, so Logo4 is always null here and LogoIndex wraps every 13
        /// steps.
        /// </summary>
        static readonly string[] MittenImDreckLogos =
        {
            "mitten|im|DRECK!",
            "mitten|im|ZOO!",
            "voll|auf|CRACK!",
            "mitten|im|KACK!",
            "mitten|im|RAUSCH!",
            "mitten|im|SPECK!",
            "total|auf|DROGE!",
            "komplett|im|ARSCH!",
            "voll|im|LEBEN!",
            "total|im|LEBEN!",
            "neben|der|SPUR!",
            "mitten|im|MIEF!",
            "voll|im|HARTZ!"
        };

        /// <summary>
        /// The names carry an initial but are still plain text to the parser. The trailing comma
        /// after the last entry is allowed in a C# array initializer and adds no element.
        /// </summary>
        static readonly string[] MittenImDreckSayings =
        {
            "Maria A.|53|isst zur Not auch Klopapier",
            "Kiemm L.|32|Hygiene ist ihr wichtig",
            "Maria A.|53|lutscht täglich 90 Hustenbonbons",
            "Iwona M.|51|denkt, dass Emos im Zoo leben",
            "Stefan S.|46|fährt gerne Tassenkarussell",
            "Paul S.|18|träumt vom eigenen Tischtennisschläger",
            "Carola B.|43|schneidet sich die Haare selbst",
            "Petra W.|34|setzt auf ihre erotische Ausstrahlung",
            "Manfred K.|42|mag am liebsten Fichtennadel-Badezusatz",
            "Jens T.|27|steht nicht im Telefonbuch",
            "Jörg C.|47|ist froh über seinen neuen Job",
            "Carina D.|21|träumt von einer Gesangskarriere",
            "Marcel F.|18|wird nicht gerne angespritzt",
            "Melanie L.|23|hat die Otter in ihr Herz geschlossen",
            "Sandy R.|16|möchte berühmt werden",
            "Susanne P.|37|Hartz-IV Empfängerin",
            "Susann O.|32|seit 12 Jahren arbeitslos",
        };

        /// <summary>
        /// Follows the same ordering rule as every Theme field. Each theme gets its own newly
        /// created composer instance.
        /// </summary>
        public static readonly Theme MittenImDreck = new Theme(new MittenImDreckThemeComposer(), MittenImDreckLogos, MittenImDreckSayings);
        #endregion

        #region Goodbye Germany
        /// <summary>
        /// Ten two-part entries; the first part may contain a space, which Split leaves inside the
        /// part.
        /// </summary>
        static readonly string[] GoodbyeGermanyLogos =
        {
            "Goodbye|Germany",
            "Bye Bye|Germany",
            "Bye Bye|Schland",
            "Goodbye|Schland",
            "Goodby|Germanien",
            "Goodbye|Verstand",
            "Wiedersehen|Deutschand",
            "Bye Bye|Deutschland",
            "Tschüss|Deutschland",
            "Tschüss|Germany"
    };

        /// <summary>
        /// All three entries leave the age empty. One text holds its own escaped quotation marks,
        /// which Saying returns as part of the text.
        /// </summary>
        static readonly string[] GoodbyeGermanySayings =
        {
            "Hansen und Paul||haben es ohne Geld um die Welt geschafft",
            "Andrea & Rene||wollen auf Bonaire ein besseres Leben beginnen",
            "Olli||\"Spanien wird eingedeutscht\"",
        };

        /// <summary>
        /// With only three sayings, SayingIndex shows each quote once every three steps.
        /// </summary>
        public static readonly Theme GoodbyeGermany = new Theme(new GoodbyeGermanyThemeComposer(), GoodbyeGermanyLogos, GoodbyeGermanySayings);
        #endregion

        #region Copycat Themes (Mieten, Kaufen, Hausen, Bauer sucht Frau)
        #region Mieten, Kaufen, Hausen
        /// <summary>
        /// Nine three-part entries; every row uses the same layout of exactly two separators.
        /// </summary>
        static readonly string[] MietenKaufenHausenLogos =
        {
            "mieten|klauen|hausen",
            "mieten|klauen|hartzen",
            "mieten|klauen|horsten",
            "mieten|klauen|stinken",
            "mieten|kaufen|gammeln",
            "betteln|klauen|hartzen",
            "mieten|stinken|hausen",
            "mietmaden|im|speck",
            "schnorren|betteln|klauen",
        };

        /// <summary>
        /// Most entries leave the age empty and only the last carries one, so Age returns an empty
        /// string for the rest.
        /// </summary>
        static readonly string[] MietenKaufenHausenSayings =
        {
            "Horst W.||Flirttrainer",
            "Helen W.||gibt sich optimistisch",
            "Claudia G.||Immobilienmaklerin in Hamburg",
            "Thomas K.||lässt sich nicht in die Karten gucken",
            "Helmut|58|mag nur rechte Winkel",
        };

        /// <summary>
        /// Pairs the MietenKlauenHausenThemeComposer with the MietenKaufenHausen tables; this
        /// initializer is the only place the two are linked.
        /// </summary>
        public static readonly Theme MietenKaufenHausen = new Theme(new MietenKlauenHausenThemeComposer(), MietenKaufenHausenLogos, MietenKaufenHausenSayings);
        #endregion

        #region Bauer sucht Frau
        /// <summary>
        /// Seven three-part entries, so Logo1 to Logo3 are always filled and Logo4 is null.
        /// </summary>
        static readonly string[] BauerBuchtFrauLogos =
        {
            "Bauer|bucht|Frau",
            "Bauer|sucht|Weib",
            "Bauer|sucht|Mann",
            "Bauer|riecht|Frau",
            "Bauer|knallt|Weib",
            "Bauer|braucht|Frau",
            "Bauer|sucht|Sau",
        };

        /// <summary>
        /// The same name and age appear on several rows. HasNameAndAge finds the pair once, but the
        /// rotation shows each row in turn.
        /// </summary>
        static readonly string[] BauerBuchtFrauSayings =
        {
            "Narumol|44|trinkt keine Milch",
            "Heike|40|nach eigenen Angaben Krankenschwester",
            "Heike|39|genießt den Höhepunkt mit Dieter",
            "Patrick|21|Eselfreund aus Bayern",
            "Leonhard|25|lustiger Landwirt aus Oberbayern",
            "Mark|30|Schafzüchter im Nebenerwerb",
            "Hergen|32|schüchterner Kuhbauer aus Niedersachsen",
            "Gunther|29|Schweinezüchter aus Mittelfranken",
            "Jens|49|Hobbybauer aus Sachsen",
            "Narumol|44|\"Ick bin fick und fertig\"",
        };

        /// <summary>
        /// Declared after both tables so static initialization sees them filled.
        /// </summary>
        public static readonly Theme BauerBuchtFrau = new Theme(new BauerBuchtFrauThemeComposer(), BauerBuchtFrauLogos, BauerBuchtFrauSayings);
        #endregion
        #endregion

        #region Weiber Tausch
        /// <summary>
        /// Fourteen two-part entries in upper case. Logo text is never compared, so case matters
        /// only for display.
        /// </summary>
        static readonly string[] WeiberTauschLogos =
        {
            "WEIBER|TAUSCH",
            "FRAUEN|HANDEL",
            "WEIBER|HANDEL",
            "WECHSEL|WEIBER",
            "WECHSEL|FRAUEN",
            "FRAUEN|WECHSEL",
            "WEIBER|RAUSCH",
            "WEIBER|BASAR",
            "FRAUEN|BASAR",
            "TUSSI|TAUSCH",
            "FRAUEN|SCHMAUS",
            "SCHLAMPEN|RAUSCH",
            "SCHLAMPEN|HANDEL",
            "SCHLAMPEN|TAUSCH",
        };

        /// <summary>
        /// Many rows share one name and age, so stepping SayingIndex brings that pair up
        /// repeatedly. Quoted texts keep their escaped quotation marks through parsing.
        /// </summary>
        static readonly string[] WeiberTauschSayings =
        {
            "Sebastian|18|Arbeit suchend",
            "Nadine|25|\"In Worst sind Vitamine drin, in Leberworst, in Schinkenworst...\"",
            "Nadine|25|\"Die Pizza ist frisch gekocht\"",
            "Nadine|25|\"Bio ist für mich Abfall!\"",
            "Andreas|33|\"Gewalt ist bei uns im Haushalt normal!\"",
            "Andreas|33|\"Es ist Obst im Haus!\"",
            "Andreas|33|\"HALT! STOP! Jetzt reicht es!\"",
            "Andreas|33|\"HALT! STOP! Es ist mein Haushalt! Wir führ'n den so!\"",
            "Andreas|33|\"Ob's dir nun passt oder nich! Die Wohnung bleibt so wie se is!\"",
            "Andreas|33|\"NEIN! Jetzt halt mal die Schnauze! Du Oberzicke!\"",
            "Andrea|43|\"Für mich ist der Mensch ein Psychopath, der ist unberechenbar.\"",
            "Andreas|33|\"NEIN! NEIN! Jetzt red ich!\"",
            "Andreas|33|\"Das Kinderzimmer is sauber!\"",
            "Andreas|33|\"Bei uns is hygienisch sauber.\"",
            "Andreas|33|\"Entweder bist du blind auf Beiden Augen oder nur einfach blöd!\"",
            "Nadine|25|\"Fernsehn bildet\"",
            "Jasmin||\"Woa, jetzt hab' ich nen Textverhänger.\"",
            "Jasmin||\"Die Zeit druckt! 18 Uhr darf ich nix mehr essen! Ich muss abnehmen!\"",
            "Jasmin||\"Also bei mir wird ein Wasserkocher von innen sogar entkalkt.\"",
            "Jasmin||säubert die Toilette mit \"Diskussions-Mitteln\"",
            "Jasmin||\"Kannste selber machen! Ich hab' selber Probleme beim Lesen!\"",
            "Jasmin||\"Die Kinder kommen aus der Schule, die brauchen was zu fressen.\"",
            "Nadine|25|\"Hier koche ma meistens frisch, kann auch mal aus der Dose sein.\"",
            "Nadine|25|\"Das is deutsches Essen, das is gesund.\"",
            "Nadine|25|\"Für meine Kinder kann es schon mal aus der Dose sein.\"",
            "Nadine|25|\"Leute, die Bio essen, sind dick wegen dem ganzen Zucker.\"",
            "Nadine|25|\"Wurst und Brot haben keinen Zucker, deswegen macht das auch nicht dick.\"",
            "Nadine|25|\"Mit dem Unkraut aus dem Garten koch ich nix mit!\"",
            "Nadine|25|\"Man stirbt gar nich von Zigaretten. Gibt's gar keine Beweise für, dass man früher sterben tut.\"",
        };

        /// <summary>
        /// Declared below its tables, as the static initialization order requires.
        /// </summary>
        public static readonly Theme WeiberTausch = new Theme(new WeiberTauschThemeComposer(), WeiberTauschLogos, WeiberTauschSayings);
        #endregion

        #region Frankfurt
        /// <summary>
        /// The second part of each entry is plain text, digits or letters alike. It is returned as
        /// a string and never parsed as a number.
        /// </summary>
        static readonly string[] FrankfurtLogos =
        {
            "Frankfurt|60306",
            "Berlin|10115",
            "Hamburg|20095",
            "München|80331",
            "Stuttgart|70173",
            "Bremen|28717",
            "Köln|50668",
            "Amsterdam|1012LZ",
            "Karlsruhe|76149",
        };

        /// <summary>
        /// Every entry leaves the age empty, so HasNameAndAge matches these only when an empty age
        /// is passed.
        /// </summary>
        static readonly string[] FrankfurtSayings =
        {
            "Sam||\"Ohne mich wäre er immer noch mit seinen Zuhältern auf den Ringen unterwegs.\"",
            "Alex||\"Ohne mich würde sie den Omas immer noch die Locken in die Haare drehen.\"",
            "Diego||\"Boa, ich hoffe, dass Karies nicht ansteckend ist!\"",
            "Joleen||\"Meine Meinung ist die Wahrheit! Nur weil ihr das nicht wahrhaben wollt!\"",
            "Joleen||\"Wie sagt man so schön: Je später der Abend, desto heißer die Wiedergutmachung.\"",
        };

        /// <summary>
        /// Declared after both tables, keeping the initialization order intact.
        /// </summary>
        public static readonly Theme Frankfurt = new Theme(new FrankfurtThemeComposer(), FrankfurtLogos, FrankfurtSayings);
        #endregion

        #region Familien im Hartzblock
        /// <summary>
        /// Six three-part entries, so LogoIndex wraps every six steps.
        /// </summary>
        static readonly string[] FamilienImHartzblockLogos =
        {
            "Familien|im|Hartzblock",
            "Verwandte|im|Brennpunkt",
            "Familien|im|Abfluss",
            "Familien|unter|Alkohol",
            "Familien|im|Rausch",
            "Familien|im|Untergang",
        };

        /// <summary>
        /// Five entries, each with a name, an age and a text, parsed into full tuples.
        /// </summary>
        static readonly string[] FamilienImHartzblockSayings =
        {
            "Mirko H.|21|hält nicht viel von Treue",
            "Silvia S.|39|hat mit einer fremden Familie das Haus getauscht",
            "Marie K.|26|will die Zurückweisung nicht hinnehmen",
            "Dagmar R.|48|nimmt keine Rücksicht auf ihren Sohn",
            "Hannah M.|17|passt oft auf die Tochter ihres Freundes auf",
        };

        /// <summary>
        /// Same ordering rule as the other Theme fields.
        /// </summary>
        public static readonly Theme FamilienImHartzblock = new Theme(new FamilienImHartzblockThemeComposer(), FamilienImHartzblockLogos, FamilienImHartzblockSayings);
        #endregion

        #region Deutschland sucht den Superstar
        /// <summary>
        /// Three-part entries whose middle part contains a space. Split acts only on '|', so "sucht
        /// den" stays one part.
        /// </summary>
        static readonly string[] DSDSLogos =
        {
            "Deutschland|sucht den|SuperSpack",
            "Deutschland|sucht den|SuperAssi",
            "Deutschland|sucht den|SuperProll",
            "Deutschland|sucht den|SuperMacho",
            "Deutschland|sucht den|MegaHorst",
            "Deutschland|sucht den|SuperHartz",
        };

        /// <summary>
        /// Twenty-four entries, all with empty ages. One text ends in three escaped line breaks,
        /// which Saying returns unchanged and which HasSaying must match exactly.
        /// </summary>
        static readonly string[] DSDSSayings =
        {
            "Dieter||\"Ja, dein Talent hat geglänzt. Leider durch Abwesenheit.\"",
            "Dieter||\"Da ist die Frage: Wo hört der Gesang auf und wo fängt die Straftat an?\"",
            "Dieter||\"Das ist Darmverschluss - und das ist scheiße.\"",
            "Dieter||\"Bei mir kommen solche Geräusche aus anderen Öffnungen\"",
            "Dieter||\"Kein Schwanz ist so hart wie DSDS!\"",
            "Dieter||\"Wie 3 1/2 Promille morgens aus der Disco.\"",
            "Dieter||\"Du kneifst die Augen zusammen wie ich beim Kacken.\"",
            "Dieter||\"Wir suchen hier Vulkan Ausbrüche und keine Furz Fontänen.\"",
            "Dieter||\"Du hast einfach nichts drauf, außer vielleicht Zahnbelag.\"",
            "Dieter||\"Das ist fast aktive Sterbehilfe, wenn du singst!\"",
            "Dieter||\"Wenn ich mir morgens einen Pickel ausdrücke, dann hat das mehr Power als deine Stimme.\"",
            "Dieter||\"Deshalb haben irgendwelche Leute Drogen erfunden - um sowas auszuhalten.\"",
            "Dieter||\"Ein kleines Ja vom großen Dieter, ein großes Ja vom kleinen Dieter.\"",
            "Dieter||\"Du bist absolut talentfrei\"",
            "Dieter||\"Hemd von kik, Gesang war Kack\"",
            "Cosimo||Checker vom Neckar",
            "Cosimo||\"Der Dieter ist halt so ne Feige, ja, weil er halt Kriterien nicht einstecken kann.\"",
            "Isabell||\"Hey Dieter, hör mal zu: Deine Meinungen stimmen überhaupt nicht drauf ein, was du sagst.\"\n\n\n",
            "Dieter||\"Wenn man dir länger zuhört, verliert der Tod an Schrecken\"",
            "Kay||\"Selbst Mieze pfeift durch ihre Zahnlücke bessere Töne.\"",
            "Dieter||\"Das einzige, was du kannst, ist als Geruch auf'm Fischkutter arbeiten.\"",
            "Dieter||\"Du hast weniger Töne getroffen, als ein peruanischer Nackthund Haare am Arsch hat.\"",
            "Dieter||\"Ne Stimme zum Niederknien, aber nur, damit man sich nicht auf die Füße kotzt.\"",
            "Dieter||\"Das Problem bei mir ist immer: sollst du helfen oder notschlachten.\""
        };

        /// <summary>
        /// Declared after its tables so both arrays exist when the constructor parses them.
        /// </summary>
        public static readonly Theme DSDS = new Theme(new DSDSThemeComposer(), DSDSLogos, DSDSSayings);
        #endregion

        #region Topmodel
        /// <summary>
        /// The only four-part logo table, and the only one for which Logo4 returns a value.
        /// </summary>
        static readonly string[] TopmodelLogos =
        {
            "Germany's next|top|moppel|by Cindi",
            "Germany's next|heul|suse|by Gisele",
            "Germany's next|kotz|model|by Aminata",
            "Germany's next|com|petition|by Bruce",
        };

        /// <summary>
        /// One entry carries an age and the rest leave it empty, so Age varies between text and an
        /// empty string within this theme.
        /// </summary>
        static readonly string[] TopmodelSayings =
        {
            "Bruce||\"Du läufst wie eine Pferd!\"",
            "Bruce||\"Die Handetasche muss lebendig sein!\"",
            "Bruce||\"Drama, Baby, Drama!\"",
            "Bruce||\"Das ist der Wahrheit.\"",
            "Bruce||\"Ich habe in die Hose kaka gemacht.\"",
            "Bruce||\"Wir machen jetzt eine Competion.\"",
            "Gina-Lisa|29|\"Zack die Bohne!\"",
            "Heidi||\"Hübsches Gesicht, lange Beine - das reicht nicht!\"",
            "Moderatorin||\"Da liegt jetzt schon die eine oder andere Schweißdrüse blank.\"",
            "Heidi||\"Bist du schwanger geworden, seitdem wir uns das letzte Mal gesehen haben?!\"",
        };

        /// <summary>
        /// Declared below both tables, as static initialization order requires.
        /// </summary>
        public static readonly Theme Topmodel = new Theme(new TopmodelThemeComposer(), TopmodelLogos, TopmodelSayings);
        #endregion

        #region Die Geissböcks
        /// <summary>
        /// Single-part entries with no '|'. Logo1 gets the whole string, and Logo2 to Logo4 are
        /// null for every index.
        /// </summary>
        static readonly string[] DieGeissboeckLogos =
        {
            "Die Geissböck",
            "Die Jetsetter",
            "Die Geier",
        };

        /// <summary>
        /// Thirteen entries with empty ages; the first text keeps its repeated letters exactly as
        /// written.
        /// </summary>
        static readonly string[] DieGeissboeckSayings =
        {
            "Carmen||\"Rooooooobääääärt!\"",
            "Robert||\"Shoppen ist keine Krankheit, sondern ein Gen-Defekt, den jede Frau besitzt.\"",
            "Robert||\"Bist du gehirnkrank?\"",
            "Carmen||\"Wenn ich den Opa sehe und den Robert so sehe, dann weiß ich natürlich, wo der Robert seine eklige Art her hat.\"",
            "Carmen||\"Der Burner!\"",
            "Robert||\"Am Anfang war Carmen granatenscharf\"",
            "Robert||\"Ich wollt ja ziemlich schnell reich werden. Und wenn man reich werden will, darf man nicht so lange auf der Schule hocken.\"",
            "Robert||\"Dein ganzes Leben läuft dir schon die Intelligenz hinterher, aber du schaffst es immer einen Schritt schneller zu sein.\"",
            "Robert||\"Für die Hausarbeit ist meine Frau zuständig. Sonst hätte ich sie auch nicht heiraten müssen.\"",
            "Robert||\"Wer keine Hausaufgaben macht, fährt auch keinen Jetski.\"",
            "Robert||\"Ohne Luxus kannste dich auch innen Wald setzen und Kokosnüsse fressen.\"",
            "Robert||\"Die Frau muss ja wissen, in welcher Gewichtsklasse sie einkauft.\"",
            "Robert||\"Wenn die anfängt zu singen, dann fang ich an Eier zu legen!\"",
        };

        /// <summary>
        /// Declared after its tables so the constructor does not see null arrays.
        /// </summary>
        public static readonly Theme DieGeissboeck = new Theme(new DieGeissboeckThemeComposer(), DieGeissboeckLogos, DieGeissboeckSayings);
        #endregion

        #region Traumweib gesucht
        /// <summary>
        /// Thirteen two-part entries, so only Logo1 and Logo2 are filled.
        /// </summary>
        static readonly string[] TraumweibGesuchtLogos =
        {
            "Traumweib|gesucht",
            "Traumweib|gefunden",
            "Traumweib|gebumst",
            "Traumfrau|gebucht",
            "Traumfrau|gekauft",
            "Traumfrau|gefunden",
            "Traumfrau|gebumst",
            "Flittchen|gesucht",
            "Flittchen|gekauft",
            "Flittchen|gebucht",
            "Schlampe|gesucht",
            "Schlampe|gekauft",
            "Schlampe|gebucht",
        };

        /// <summary>
        /// An age of "57+" is kept as text, which a numeric field could not hold. Some texts appear
        /// twice, so they come up twice per cycle of SayingIndex while HasSaying is unaffected.
        /// </summary>
        static readonly string[] TraumweibGesuchtSayings =
        {
            "Walther|57+|will zum ersten Mal in seinem Leben heiraten",
            "Walther|57+|selbsternannter \"König des Flirtens\"",
            "Walther|57+|\"Die Krawatte ist der Lippenstift des Mannes.\"",
            "Walther|57+|\"Klatsch, Klatsch, Schenkelchen: Opa wünscht sich Enkelchen.\"",
            "Walther|57+|\"Ich bin nicht pervers!\"",
            "Walther|57+|\"Frauen lieben Uniformen, weil die demonstieren Ritterlichkeit und Männlichkeit!\"",
            "Walther|57+|\"Im Tunnel, im Dunkeln is gut munkeln.\"",
            "Walther|57+|\"Die Krawatte ist der Lippenstift des Mannes.\"",
            "Walther|57+|\"Wenn man auf Brautschau geht, muss man für jede Frau ein Mitbringsel haben.\"",
            "Walther|57+|\"So Vorsicht! Jetzt kommt der Walther! Die Polinnen können sich warm anziehen.\"",
            "Walther|57+|\"Ist das Date erst arrangiert, ist die Frau schon halb verführt!\"",
            "Walther|57+|\"Der Wein muss alt sein, die Mädchen jung, dann stimmt die Geschichte!\"",
            "Dennis||\"Es war wie so ne Venus, die in ihren Augen aufgegangen ist.\"",
            "Walther|57+|\"Ich habe nur gute Ideen und ich bin zuverlässig!\"",
            "Walther|57+|\"Ich bin ein anständiger Kerl, das sollten Sie doch bemerkt haben, oder?\"",
            "Walther|57+|\"Der Wein muss alt sein, die Mädchen jung, dann stimmt die Geschichte!\"",
        };

        /// <summary>
        /// Same ordering rule as the other Theme fields.
        /// </summary>
        public static readonly Theme TraumweibGesucht = new Theme(new TraumweibGesuchtThemeComposer(), TraumweibGesuchtLogos, TraumweibGesuchtSayings);
        #endregion

        #region PromiBigSister
        /// <summary>
        /// Six three-part entries, with parts that may contain '-' as ordinary characters.
        /// </summary>
        static readonly string[] PromiBigSisterLogos =
        {
            "Z-Promi|Big|Sister",
            "Assi|Mega|Gammler",
            "Hartz|Big|Sister",
            "Promi|Fat|Sister",
            "Promi|Big|Opa",
            "Z-Promi|Big|Bruder",
        };

        /// <summary>
        /// The first two entries put their text in the name field and end with "||", leaving Age
        /// and Saying as empty strings. One text contains a double space, which HasSaying must
        /// match exactly.
        /// </summary>
        static readonly string[] PromiBigSisterSayings =
        {
            "LIVE aus dem Haus||",
            "LIVE aus dem Irrenhaus||",
            "Evelyn||\"Safer Sex ist irgendetwas Galaktisches\"",
            "Claudia||\"Jeder hat das Recht auf eine eigene Meinung - und auch auf ein Arschloch zum Furzen\"",
            "Milo||\"Nach dem Orgasmus hat man ja immer so einen schönen Teint\"",
            "Sarah||\"Ich finde mich ja schon frech mit einem Glitzerpiercing an der Muschmusch\"",
            "Evelyn \"The Brain\"||\"Kurze Rede, kleiner Sinn\"",
            "Steffen||\"Es ist sehr schwer mit ihr in einem Raum zu sein, weil die Dame sehr selten schweigt\"",
            "Claudia||\"Ich weiß  noch nicht, zu welchem Therapeuten ich nach 'Big Brother' gehe, aber ich werde gehen\"",
            "Claudia||\"Wen I fuck, I fuck\"",
            "Sarah||\"Ich bin eine kleine Millionärin, eine schlichte\"",
            "Claudia||\"Moral gibt es nur für die Unter- und Mittelschicht\"",
            "Jens||\"Ich habe mich sehr wohl gefühlt - ungewaschen und im Jogginganzug\"",
            "Maria||\"Ich habe keine Lust die gebumste zu sein\"",
            "Claudia||\"Zwischen 16 und 30 hatte ich Sturm und nicht Windböen\"",
            "Sarah||\"Älteres Fleisch geht durch die Haut\"",
            "Zach||\"Bei 'Big Brother' bin ich zu einer Frau geworden. Ich sitze und mache Pipi\"",
            "Claudia||\"Es ist ja wohl logisch, dass ich mehr auf junge Männer stehe, alt bin ich ja selber\"",
            "Dominik||\"Für sein Aussehen kann man ja nichts, ist ja quasi von Gott gegeben\"",
            "Claudia||\"Am liebsten trinke ich Champagner, das ist ein reines Naturprodukt\"",
            "Dominik||\"Ich bin schon lange nicht mehr nüchtern im Hotel gewesen\"",
            "Sarah||\"Ich werde meinen Kühlschrank mit anderen Augen sehen\"",
            "Evelyn||\"Hat er mit der Frau geschlafen oder ist das ein Baby aus dem Glas?\"",
        };

        /// <summary>
        /// Declared below both tables so they are initialized first.
        /// </summary>
        public static readonly Theme PromiBigSister = new Theme(new PromiBigSisterThemeComposer(), PromiBigSisterLogos, PromiBigSisterSayings);
        #endregion

        #region FamilyDrama
        /// <summary>
        /// Four two-part entries.
        /// </summary>
        static readonly string[] FamilyDramaLogos =
        {
            "Family|Drama",
            "Familien|Gechichten",
            "Familien|Drama",
            "Familien|Witz",
        };

        /// <summary>
        /// A name field can be a phrase with spaces. One name appears with two different ages,
        /// which HasNameAndAge treats as two separate keys.
        /// </summary>
        static readonly string[] FamilyDramaSayings =
        {
            "Mutter von Jasmine|53|\"Jasmine, die habe ich vom Arzt gekriegt, du Bekloppte!\"",
            "Jasmine|24|\"Also wer da hin zieht muss behindert sein.\"",
            "Jasmine|24|\"Ich darf nicht mit dem Bus fahrn! Weil ich auf der Verbotsliste steh!\"",
            "Jasmine|24|\"Ich bin früher zu viel schwarz gefahrn, deswegen hab ich auch Busfahrverbot halt ne, auch Bahnverbot.\"",
            "Jasmine|24|\"Mama! Halt die Fresse!\"",
            "Jasmine|24|\"Meine Mutter geht mir schon auf den Sack.\"",
            "Jasmine|24|\"Meine Rundungen sind mein Kapital\"",
            "Dominique G.|23|trägt gerne figurbetonte Kleidung",
            "Marianne K.|51|ist über den Zustand der Wohnung erschüttert",
            "Dominique G.|23|fühlt sich leicht wie eine Feder",
            "Marianne K.|51|\"Die Frau ist eine Gefahr für sich und alle Leute drum herum\"",
            "Dominique G.|24|\"Schokolade läuft nicht ab. Ich mein die Wurst, die wird dann grau und schmeckt dann komisch.\"",
        };

        /// <summary>
        /// Same ordering rule as the other Theme fields.
        /// </summary>
        public static readonly Theme FamilyDrama = new Theme(new FamilyDramaThemeComposer(), FamilyDramaLogos, FamilyDramaSayings);
        #endregion

        #region Trash Island
        /// <summary>
        /// Three-part entries whose third part is a full phrase. Spaces and '&amp;' are ordinary
        /// characters to Split, so the phrase stays intact as Logo3.
        /// </summary>
        static readonly string[] TrashIslandLogos =
        {
            "Trash|Island|Heißer Schrott & wahrer Müll",
            "Assi|land|Super dumm & mega peinlich",
            "Macho|Island|Super dumm & mega peinlich",
            "Sauf|Island|Super voll & mega peinlich",
            "cheat|island|Super falsch & hinterlistig",
        };

        /// <summary>
        /// Some rows have an age and some do not, so Age may be text or an empty string within one
        /// theme.
        /// </summary>
        static readonly string[] TrashIslandSayings =
        {
            "Andre||\"Hier kommt der schwarze Schimmel. Da kann man gut reiten lernen\"",
            "Maik||\"Wenn ich mich im Bett beschreiben müsste, würde ich sagen: Professionell.\"",
            "Moderatorin||\"Sag mir, mit wem du jetzt zusammen kommen möchtest.\"",
            "Elena||\"Das beeindruckendste an mir ist einfach alles.\"",
            "Mike||\"Viele denken, dass ich jeden Tag eine andere habe. Aber eigentlich sind es im Monat nicht mehr als zwei Frauen.\"",
            "Anthony|29|\"charmantes Arschloch\"",
            "Basti|24|\"Ich mache sehr schnell Nägel mit Köpfen, wenn das Mädel sich darauf einlässt.\"",
            "Basti|24|\"Frauen würden töten, um mich zu kriegen.\"",
            "Basti|24|\"Wichtig sind mir weibliche Kurven und große Brüste.\"",
            "Julian|24|\"Übertriebene Tussis sind so gar nicht meins.\"",
            "Mechele|30|\"Ich finde es ganz schlimm, wenn der Mann dünnere Oberschenkel hat als ich.\"",
            "Anthony|29|\"Ich habe leider schon sehr viele Herzen gebrochen\""
        };

        /// <summary>
        /// Declared after its tables so the constructor sees filled arrays.
        /// </summary>
        public static readonly Theme TrashIsland = new Theme(new TrashIslandThemeComposer(), TrashIslandLogos, TrashIslandSayings);
        #endregion

        #region Super Spacken
        /// <summary>
        /// Five three-part entries, each starting with an article as its own part.
        /// </summary>
        static readonly string[] SuperSpackenLogos =
        {
            "Der|mega|Spacken",
            "Der|super|Lappen",
            "Der|mega|Kack",
            "Das|super|Drama",
            "Das|mega|Talent",
        };

        /// <summary>
        /// Some identical rows appear twice, so those quotes show twice per cycle while lookups are
        /// unchanged.
        /// </summary>
        static readonly string[] SuperSpackenSayings =
        {
            "Dieter||\"Selbst wenn du der einzige Bewerber wärst, wärst du nicht der Beste.\"",
            "Dieter||\"Wenn du Scheiße essen würdest, würdest du wenigstens was für die Umwelt tun.\"",
            "Dieter||\"Jedes belegte Brötchen hat mehr Talent!\"",
            "Dieter||\"Jeder Schlagbohrer hat mehr Rythmus als du.\"",
            "Dieter||\"Du bist ein Mensch wie Gott ihn geschaffen hat und McDonalds ihn geformt hat.\"",
            "Dieter||\"Ne Steigerung wär's, wenn dein Popel tanzen könnte.\"",
            "Dieter||\"Wenn du das auf einem Kindergeburtstag machst, beschmeißen dich die 5-Jährigen mit Bauklötze.\"",
            "Dieter||\"Ein kleine Ja vom großen Dieter, ein großes Ja vom kleinen Dieter.\"",
            "Dieter||\"Das ist kein Bauchtanz, das ist Wampenwackeln.\"",
            "Dieter||\"Wenn du das auf einem Kindergeburtstag machst, beschmeißen dich die 5-Jährigen mit Bauklötze.\"",
            "Dieter||\"Für mich bist du im Finale - im finalen Endstadium ...\"",
        };

        /// <summary>
        /// Same ordering rule as the other Theme fields.
        /// </summary>
        public static readonly Theme SuperSpacken = new Theme(new SuperSpackenThemeComposer(), SuperSpackenLogos, SuperSpackenSayings);
        #endregion

        #region Dschungelcamper
        /// <summary>
        /// Two-part entries whose parts contain spaces and '!', all kept as written.
        /// </summary>
        static readonly string[] DschungelcamperLogos =
        {
            "Ich bin kein Star|Ich Brauch Das Geld!",
            "Ich bin ein Z-Promi|Holt Mich Hier Raus!",
            "Ich bin kein Star|Ich Will Ins Camp!",
        };

        /// <summary>
        /// The largest saying table. Some texts hold typographic apostrophes or dashes, and one
        /// ends with an escaped tab inside its closing quote. HasSaying compares exact characters,
        /// so a plain apostrophe or a missing tab does not match.
        /// </summary>
        static readonly string[] DschungelcamperSayings =
        {
            "Alexander \"Honey\"||\"Ich muss Lulu, kommst du mit?\"",
            "Gina-Lisa||\"Manchmal habe ich gedacht, ich hätte mein Lächeln verloren. Aber der Dschungel hat es mir wiedergegeben.\"",
            "Kader||\"Wir sind seelisch, moralisch, körperlich vergewaltigt worden.\"",
            "Kader||\"Behaart, wie ein Affe, das erregt in einem so viele Fantasien.\"",
            "Kader||\"Ich guck nicht auf meinen Kot. Ist doch Scheiße!\"",
            "Sophia||\"Urlaub ist das hier nicht, das ist das Dschungelcamp.\"",
            "Jenny||\"Penis und Arschloch esse ich nicht.\"",
            "Gunter||\"Heute morgen wurde mir das wieder klar: Mein Leben ist im Grunde eine einzige Katastrophe.\"",
            "Gabby||\"Im Endeffekt können wir nicht sterben. Das haben wir vertraglich unterschrieben.\"",
            "Tanja||\"Die wollen mich leiden sehen. Ich habe es hundert Mal in Interviews erklärt, dass ich hier bin und nicht Dschungelkönigin werden will.\"",
            "Gabby||\"Das ist voll die Freakshow hier, ich schwör's dir.\"",
            "Winfried||\"Jetzt kann ich meine Bösartigkeit spielen lassen.\"",
            "Larissa||\"Ein Stern ist besser als nix.\"",
            "Gabby||\"Macht euch alle bereit! Jetzt wird getanzt, bitches!\"",
            "Gabby||\"Der crazy alte Grandpa ist doch dauer-high.\"",
            "Larissa||\"Jetzt wo der Wendler weg ist, habe ich nichts mehr zum Lachen\"",
            "Wendler||\"Ich wäre hundertprozentig Dschungelkönig geworden.\"",
            "Larissa||\"Ich bin ein sehr organisierter Mensch. Ich habe mich voll unter Kontrolle.\"",
            "Wendler||\"Das war der härteste Ritt meines Lebens\"",
            "Wendler||\"Ich habe meine Seele gewaschen.\"",
            "Jochen||\"In Pluralis Majestatis spricht der Wendler von sich. Das machen eigentlich nur der Heilige Vater in Rom – und Kim Jong Il.\"",
            "Wendler||\"Es gibt auch noch ein Leben nach dem Dschungel, und ich hab gleich sehr viele Konzerte und muss da gleich wieder ran.\"",
            "Moderator||\"Larissa ist die Mutter aller Dschungelprüfungen!\"",
            "Larissa||\"Ich hasse den Dschungel. Den Dschungel habe ich mir überhaupt nicht so vorgestellt. Das ist alles so echt. So widerlich.\"",
            "Wendler||\"Good morning in the morning\"",
            "Wendler||\"Es sind zwei Personen, zwei Superstars aus dem Camp. Einmal bin ich das, und die Larissa.\"",
            "Jochen||\"Die Larissa ist gerade angekommen, aber ihr Gehirn ist noch nicht da.\"",
            "Gabby||\"Das ist einfach nichts für uns Schwarze. Die weißen Leute springen gerne von Klippen.\"",
            "Larissa||\"Ich verklag' RTL.\"",
            "Larissa||\"Da sind überall Spinnennetze. Ich kack mich an.\"",
            "Larissa||\"Selbst die Ur-Einwanderer haben mehr als wir haben.\"",
            "Winfried||\"Ich nehme an, wir sollen geprüft werden, wie stark unsere Geduld ist.\t\"",
            "Joey||\"Ich will morgen nicht tot aufwachen!\"",
            "Joey||\"Let's geddy to rambo!\"",
            "Joey||\"Gott hat Adam und Eva geschaffen und keine dritte Hand!\"",
            "Georgina||\"Wenn ich so im Solarium liege, denke ich manchmal, was ich sonst so alles für wichtigere Dinge in der Zeit machen könnte.\"",
            "Joey||\"Es ist wie bei einer Geburt. Da musst du pressen. Und hier, da presst du halt mit deinen Gefühlen.\"",
            "Iris||\"Die ist nicht die hellste Kerze auf der Torte. Aber das ist Joey ja auch nicht.\"",
            "Joey||\"Das hört sich jetzt blöd an, aber ich bin auch nur ein Mensch.\"",
            "Sarah||\"Das war die schwerste Dschungelprüfung von allen!\"",
            "Sarah||\"An meinem Körper ist hundert Prozent alles umsonst!\"",
            "Sarah||\"Dann bin ich lieber der Asi und bin mir selber treu.\"",
            "Sarah||\"Ich hab vor nichts Angst, nur vor der Toilette.\"",
            "Moderatorin||\"Elf Kandidaten: Fünf Frauen, fünf Männer – und Katy Karrenbauer.\"",
            "Moderator||\"Was für Eiskrem holt sich Nico? Oh ich weiß: zwei Bällchen im Hörnchen.\"",
            "Ross||\"Es hat sich gelohnt, Känguru-Arsch zu essen.\"",
            "Naddel||\"Wer es mit Dieter Bohlen ausgehalten hat, übersteht auch das Camp.\"",
            "Moderator||\"Zweiter Tag im Dschungel, und fast könnte man meinen, unsere Stars haben nie woanders gelebt...\"",
            "Moderator||\"Carsten Spengemann sammelt Gesichtsausdrücke. Drei hat er schon – einen davon doppelt!\"",
            "Désirée||\"Stell dir vor, das hier wären die letzten fünf Männer auf der Welt – ich würde lesbisch werden!\"",
            "Désirée||\"Wenn der liebe Gott eine Frau wäre, dann hätte er gemacht, dass Sperma nach was anderem schmeckt!\"",
            "Désirée||\"Ich bin die Einzige hier, die normale Titten hat.\"",
            "Désirée||\"Ich mag Sex mit alten Männern. Die geben sich immer mehr Mühe als junge Männer. Es könnte ja schließlich das letzte Mal sein.\"",
            "Jimmy||\"Nicht jede Mumu ist gleich.\"",
            "Désirée||\"Denk an Dolly Buster: Die schluckt auch alles runter, was ihr zwischen die Lippen kommt...\"",
            "Désirée||\"Sie hat solche Wassermelonen, die ziehen ja die Mundwinkel und Tränensäcke herunter.\"",
            "Naddel||\"Dieter hatte einen ganzen Harem. Ich habe sehr darunter gelitten.\"",
            "Jimmy||\"Stell deine Titten in die Ecke und lass mich in Ruhe.\"",
            "Désirée||\"Wenn die Spinnen in die Lippen beißen, dann seh ich ja aus wie Dolly Buster.\"",
            "Harry||\"Die ganze Toilette war verspritzt. Ich hab keinen Bock mir die Krätze zu holen.\"",
            "Hanka||\"Ich würde mich freuen, im Dschungel Freunde zu treffen, weil ich ja gar keine Freunde habe.\"",
            "Gina-Lisa||\"Ich finde die Menschen schlimmer als die Tiere.\"",
            "Sarah-Joelle||\"Fans hab' ich bis jetzt keine.\"",
            "Sarah-Joelle||\"Ich habe einen Körper wie ein Schimpanse.\"",
            "Sarah-Joelle||\"Würde ich mich googeln, würde ich mich nicht besonders mögen.\"",
            "Joey||\"Let’s getty to Rambo\"",
            "Kader||\"Wozu braucht man Hollywood, Kader Loth ist dabei.\"",
            "Kader||\"Ich sitze schon auf meinen Arschknochen.\"",
            "Kader||\"Das ist ein Kopf und keine Maschine hier oben. Das ist noch nicht angekommen.\"",
        };

        /// <summary>
        /// Declared after both tables, so static initialization order holds.
        /// </summary>
        public static readonly Theme Dschungelcamper = new Theme(new DschungelcamperThemeComposer(), DschungelcamperLogos, DschungelcamperSayings);
        #endregion

        #region Flausch Dinner
        /// <summary>
        /// Four three-part entries, all filled through Logo3.
        /// </summary>
        static readonly string[] DinnerLogos =
        {
            "Die|perfekten|Schlinger",
            "Das|grosse|Fressen",
            "Der|missratene|Frass",
            "Der|perfekte|Schmaus",
        };

        /// <summary>
        /// Name fields here are longer phrases with spaces or a possessive. They parse the same way
        /// because only '|' separates the fields.
        /// </summary>
        static readonly string[] DinnerSayings =
        {
            "Kerrin||befestigt Tomaten-Shrimps-Kruste auf einem Stück Lachs am besten \"mit doppelseitigem Klebeband\"",
            "Bernds Dessert||\"Es sieht immer aus wie eine weibliche Brust\"",
            "Müll-Künstler HA Schult||\"Ich trinke auf euch und den Müll, den ihr hier verbreitet!\"",
            "Aktionskünstler HA Schult||\"Das war ein schrecklicher Abend. Ich weiß noch nicht mal, was ich da überhaupt gekocht hatte.\"",
            "Kölner Müll-Künstler HA Schult||\"So eine Anzahl von durchschnittlichen Menschen saß noch nie an meinem Küchentisch.\"",
            "Aktionskünstler HA Schult||\"Das waren alles Leute, die vom Kochen keine Ahnung haben. Und vom Essen leider noch viel weniger.\"",
            "Künstler HA Schult||\"Für die Zubereitung hat sie wahrscheinlich nicht mehr als sechs Minuten gebraucht. Die siebte Minute wäre schon Schwarzarbeit.\"",
        };

        /// <summary>
        /// Same ordering rule as the other Theme fields.
        /// </summary>
        public static readonly Theme Dinner = new Theme(new DinnerThemeComposer(), DinnerLogos, DinnerSayings);
        #endregion

        #region Stop Hashtag Theme Sell
        /// <summary>
        /// A single entry, so any non-negative LogoIndex maps to 0 (n % 1 = 0) and Logo1 and Logo2
        /// never change.
        /// </summary>
        static readonly string[] StopHashtagLogos =
        {
            "STOP|-IT-",
        };

        /// <summary>
        /// A single entry with empty name and age fields, so SayingIndex always selects it and only
        /// Saying carries text.
        /// </summary>
        static readonly string[] StopHashtagSayings =
        {
            "||#DeinHashtag",
        };
        #endregion
        /// <summary>
        /// Sits after the region end, but still below both of its tables, so initialization order
        /// is kept.
        /// </summary>
        public static readonly Theme StopHashtag = new Theme(new StopHashtagComposer(), StopHashtagLogos, StopHashtagSayings);
        
        #region Markus Lanz
        /// <summary>
        /// A single two-part logo, so LogoIndex has no visible effect for this theme.
        /// </summary>
        static readonly string[] MarkusLanzLogos =
        {
            "Markus|Lanz",
        };

        /// <summary>
        /// Three entries sharing the same name and an empty age; HasNameAndAge matches them only as
        /// one key with an empty age.
        /// </summary>
        static readonly string[] MarkusLanzSayings =
        {
            "Markus Lanz||\"Man kann sich ja mittags genauso anstecken wie abends?\"",
            "Markus Lanz||\"Es ist die Stunde der Virologen.\"",
            "Markus Lanz||\"Donald Trump lässt Helikopter-Geld vom Himmel regnen.\"",
        };

        /// <summary>
        /// Declared below its tables, like every other Theme field.
        /// </summary>
        public static readonly Theme MarkusLanz = new Theme(new MarkusLanzThemeComposer(), MarkusLanzLogos, MarkusLanzSayings);
        #endregion

        #endregion
        #region Extreme Emparen - XXL-Schön DLC
        /// <summary>
        /// Uses the same Name|Age|Saying layout as the other saying tables; passed to the
        /// constructor, its single row would parse into one tuple with age "48".
        /// </summary>
        static readonly string[] ExtremSchoenSayings =
        {
            "Viola|48|kann sich selber nicht ertragen",
        };
        #endregion
    }
}
