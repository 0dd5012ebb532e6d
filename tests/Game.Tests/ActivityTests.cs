public class ActivityTests {}
