/*
 * Keeps a process-wide table that turns a HART response code into a translation token, and then
 * into displayed text. Command constructors call AddResponseCode, which pushes the general codes
 * (command id -1) and the command's own code into the static ResponseCodesList. A lookup tries a
 * row for the specific command first, then the general row, and otherwise builds an "Error_Code_"
 * token. The parameter-based overload first finds which Write command returns that parameter.
 * HartCommands and DtmUiVm must be assigned before the parameter lookup and the translation
 * methods run, because those methods dereference them.
 */
namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    using MmSoftware.DtmManager.Globalization;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Every member is static, so the registered codes and the references are shared by all
    /// commands and callers in the process.
    /// </summary>
    public static class HartCommandExtensions
    {
        /// <summary>
        /// The parameter-id lookup searches this array in order. It must be assigned before that
        /// overload runs, because iterating a null array throws.
        /// </summary>
        public static HartCommand[] HartCommands;
        /// <summary>
        /// Only AddResponseCode adds rows, nothing removes them, and every lookup takes the first
        /// matching row.
        /// </summary>
        public static List<HartResponseCode> ResponseCodesList = new List<HartResponseCode>();
        /// <summary>
        /// This is set through SetReferenceToDtmUiVm, and both translation overloads use it with no
        /// null check.
        /// </summary>
        public static DtmUiViewModel DtmUiVm;

        /// <summary>
        /// Adds the response code.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="responseCode">The response code.</param>
        /// <param name="responseCodeType">Type of the response code.</param>
        /// <param name="token">The token.</param>
        public static void AddResponseCode(this HartCommand command, int responseCode, ResponseCodeType responseCodeType, string token)
        {
            // The general table is appended before the command's own entry on every call, so rows
            // with command id -1 exist as soon as any command registers a code. Before any call
            // the list is empty, and every lookup ends in the Error_Code_ form.
            GenerateDefaultCodes();

            // The row is keyed by the command's own number, which lets GetTokenForResponseCode
            // prefer it over a general row with the same code; for example, Command34's code 8
            // wins over the general code 8.
            HartResponseCode hartResponseCode = new HartResponseCode(command.CommandNumber, responseCode, responseCodeType, token);
            ResponseCodesList.Add(hartResponseCode);
        }

        /// <summary>
        /// These are the generell hart response codes
        /// </summary>
        private static void GenerateDefaultCodes()
        {
            // A command id of -1 marks a row as valid for every command, and
            // GetTokenForResponseCode searches these rows only after no row matches the real
            // command number.
            var commandId = -1;

            // Here -1 is both the command id and the code, so a lookup with codeError -1 finds
            // this row for any command that has no -1 row of its own.
            ResponseCodesList.Add(new HartResponseCode(commandId, -1, ResponseCodeType.MISC_ERROR, "communication_issue"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 0, ResponseCodeType.SUCCESS, "no_command_specific_errors"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 2, ResponseCodeType.MISC_ERROR, "invalid_selection"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 3, ResponseCodeType.DATA_ENTRY_ERROR, "passed_parameter_too_large"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 4, ResponseCodeType.DATA_ENTRY_ERROR, "passed_parameter_too_small"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 5, ResponseCodeType.DATA_ENTRY_ERROR, "too_few_data_bytes_recieved"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 6, ResponseCodeType.MISC_ERROR, "xmtr_specific_command_error"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 7, ResponseCodeType.MODE_ERROR, "in_write_protect_mode"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 8, ResponseCodeType.DATA_ENTRY_WARNING, "update_failure"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 9, ResponseCodeType.MODE_ERROR, "not_in_proper_current_mode"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 11, ResponseCodeType.MODE_ERROR, "in_multidrop_mode"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 12, ResponseCodeType.DATA_ENTRY_ERROR, "invalid_unit_code"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 16, ResponseCodeType.MISC_ERROR, "access_restricted"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 32, ResponseCodeType.MODE_ERROR, "busy"));
            ResponseCodesList.Add(new HartResponseCode(commandId, 64, ResponseCodeType.SUCCESS, "command_not_implemented"));
        }

        /// <summary>
        /// Gets the translation token for response code.
        /// </summary>
        /// <param name="commandId">The command identifier.</param>
        /// <param name="codeError">The code error.</param>
        /// <returns></returns>
        public static string GetTokenForResponseCode(int commandId, int? codeError)
        {
            string token = "";

            // codeError is a nullable int, and comparing a null value with ResponseCode gives
            // false, so a null code never matches any row.
            var hartResponseCode = ResponseCodesList.FirstOrDefault(code => code.CommandId == commandId && code.ResponseCode == codeError);
            if(hartResponseCode != null)
            {
                token = hartResponseCode.Token;
            }
            else
            {
                // In the fallback, GetTokenForResponseCode(17, 8) finds no Command17 row and takes
                // "update_failure" from the general row. GetTokenForResponseCode(34, 8) stops at
                // the step above with "set_to_nearest_possible_value".
                var hartResponseCodeGeneral = ResponseCodesList.FirstOrDefault(code => code.CommandId == -1 && code.ResponseCode == codeError);
                if(hartResponseCodeGeneral != null)
                {
                    token = hartResponseCodeGeneral.Token;
                }
                else
                {
                    // When no row matches, (17, 99) yields "Error_Code_99". A null codeError
                    // yields "Error_Code_" because a null Nullable<int> converts to an empty
                    // string.
                    token = "Error_Code_" + codeError.ToString();
                }
            }

            return token;
        }

        /// <summary>
        /// Gets the translation token for response code.
        /// </summary>
        /// <param name="ParameterId">The parameter identifier.</param>
        /// <param name="codeError">The code error.</param>
        /// <returns></returns>
        public static string GetTokenForResponseCode(string ParameterId, int? codeError)
        {
            // Read commands are skipped, so a parameter that is also in a Read reply resolves
            // through its Write command. With both commands in HartCommands, MessageId resolves to
            // Command17 rather than Command12, and HartSwitchModeId resolves to Command134 rather
            // than Command0. The first Write command in array order that lists the parameter wins.
            foreach(var command in HartCommands)
            {
                if(command.CommandType == CommandType.Write)
                {
                    foreach(var cmdResponse in command.ResponseData)
                    {
                        var cmdResponseParam = cmdResponse as HartParameterCommandData;

                        // if the param id is the same in the command, return its code error
                        if(cmdResponseParam.ParameterId == ParameterId)
                        {
                            // This delegates to the numeric overload, so the
                            // specific-row-then-general-row fallback applies here too.
                            return GetTokenForResponseCode(command.CommandNumber, codeError);
                        }
                    }
                }
            }

            // This is reached when no Write command lists the parameter, which includes Write
            // commands with empty ResponseData such as Command246 and Command247.
            return "";
        }

        /// <summary>
        /// Sets the reference to dtm ui vm.
        /// </summary>
        /// <param name="dtmUiView">The dtm UI view.</param>
        public static void SetReferenceToDtmUiVm(DtmUiViewModel dtmUiView)
        {
            // This must run before either GetTranlatatedTextForResponseCode overload is called.
            DtmUiVm = dtmUiView;
        }
        /// <summary>
        /// Gets the tranlatated text for response code.
        /// </summary>
        /// <param name="ParameterId">The parameter identifier.</param>
        /// <param name="codeError">The code error.</param>
        /// <returns></returns>
        public static string GetTranlatatedTextForResponseCode(this string ParameterId, int? codeError)
        {
            // Resolving the token and translating it are separate steps. The token is wrapped in
            // the two-argument ResourceToken, with an empty first argument, before DtmUiVm
            // translates it.
            var tokenForResponseCode = GetTokenForResponseCode(ParameterId, codeError);
            return DtmUiVm.TranslateToken(new ResourceToken("", tokenForResponseCode));
        }   
        
        /// <summary>
        /// Gets the tranlatated text for response code.
        /// </summary>
        /// <param name="commandId">The command identifier.</param>
        /// <param name="codeError">The code error.</param>
        /// <returns></returns>
        public static string GetTranlatatedTextForResponseCode(this int commandId, int? codeError)
        {
            // This works like the string overload but starts from a known command number, so it
            // skips the search through HartCommands.
            var tokenForResponseCode = GetTokenForResponseCode(commandId, codeError);
            return DtmUiVm.TranslateToken(new ResourceToken("", tokenForResponseCode));
        }
    }

    /// <summary>
    /// Each instance is one row of ResponseCodesList. Its values are set once in the constructor,
    /// and the private setters keep them fixed afterwards.
    /// </summary>
    public class HartResponseCode
    {
        public HartResponseCode(int commandId, int responseCode, ResponseCodeType responseCodeType, string token)
        {
            this.ResponseCodeType = responseCodeType;
            this.ResponseCode = responseCode;
            this.Token = token;
            this.CommandId = commandId;
        }
        /// <summary>
        /// A value of -1 means the row applies to any command.
        /// </summary>
        public int CommandId { get; private set; }
        public ResponseCodeType ResponseCodeType { get; private set; }
        public int ResponseCode { get; private set; }
        public string Token { get; private set; }

    }
}
