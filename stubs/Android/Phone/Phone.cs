namespace StandIn { public class Phone { public static Phone Current { get; set; } public string DataDir { get; set; } } }
