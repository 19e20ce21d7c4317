/*
 * Reads positional arguments: index 0 is the UDL file, 1 the user id and 2 the Auftrag id; a
 * missing or non-integer argument becomes null.
 */
namespace VELVORA.AuftragsexportSNExport.Config.IO
{
    public class CommandLineParameter
    {
        public string UdlFile { get; }
        public int? UserId { get; }
        public int? AuftragId { get; }

        public CommandLineParameter(string[] args)
        {
            UdlFile = ArgsStringValue(args, 0);
            UserId = ArgsIntValue(args, 1);
            AuftragId = ArgsIntValue(args, 2);
        }

        private string ArgsStringValue(string[] args, int i)
            => args.Length > i ? args[i] : null;

        private int? ArgsIntValue(string[] args, int i)
            => args.Length > i && int.TryParse(args[i], out var value) ? value : (int?)null;

        /// <summary>
        /// Requires a non-blank UdlFile and a positive UserId and does not check AuftragId, so args
        /// "x.udl" and "5" return true.
        /// </summary>
        public bool ExistParameter() => ExistUdlFile() && ExistUserId();

        private bool ExistUserId() => UserId != null && UserId > 0;

        private bool ExistUdlFile() => !string.IsNullOrWhiteSpace(UdlFile);
    }
}
