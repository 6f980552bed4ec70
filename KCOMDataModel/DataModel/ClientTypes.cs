namespace KCOMDataModel.DataModel
{
    // Named by the service client and IKCOM; nothing reads or writes their members.
    public class FAVORITE_DOC { }
    public class SYMBOL_PRIVATE { }
    public class SYMBOL_PUBLIC { }
    public class CHECK_LIST { }
    public class CHECK_LIST_HISTORY { }
    public class MEMBER_DEPT_COLOR { }
    public class MEMBER_DEPT_COLORINFO { }
}
