namespace MiviTro.Professional.vdCommandLine
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using MiviTro.Actions;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Serialize;
    using MiviTro.Generics;
    using MiviTro.Geometry;
    using MiviTro.WinMessages;

    /// <summary>
    /// This is the basic command interpreter class.
    /// This class supports overriding the executing commands and every entered command made at the command line.
    /// The command CHMOD is used to overrride a command. The format of the CHMOD command is
    /// CHMOD("CommandLib.dll", "CommandLib.ChangeMod", "ChangeMod", "SYMMETRY, mirror");
    /// This means that from here and on the SYMMETRY command will call the ChangeMod.ChangeMod
    /// function. You also need to hook up the command line OnCommandExecute event with the vdDocument
    /// object's command execute event
    /// </summary>
    [
    Guid("C158C631-5CD1-4491-8259-C57AECF61289"),
    ComVisible(true),
    ComDefaultInterface(typeof(IvdCommandLine)),
    ComSourceInterfaces(typeof(IvdCommandLineEvents)),
    ClassInterface(ClassInterfaceType.None),
    ToolboxBitmap(typeof(MiviTro.Professional.Resources.toolboximage), "vdCommandLine"),
    ProgId("vdCommandLine"),
    PermissionSet(SecurityAction.Assert, Name="FullTrust"),
    UIPermission(SecurityAction.Assert, Window=UIPermissionWindow.AllWindows),
    ]
    public sealed class vdCommandLine : UserControl, IvdCommandLine
    {
        /// <summary>
        /// Registered window message used to post commands to the command line
        /// </summary>
        private static int commandExecute = MessageManager.vdRegisterWindowMessage("CommandExecute");
        /// <summary>
        /// One parsed row of the command list: the main name, its aliases, and the dll, type and
        /// static method that run it.
        /// </summary>
        private class Command
        {
            public string MainCommand = "";
            public vdArray<string> ShortCuts = new vdArray<string>();
            public string DllName = "";
            public string Type = "";
            public string FunctionName = "";
            public string CultureInfo = "";
        }
        private System.Windows.Forms.Panel CommnadLinePanel;
        private MiviTro.Professional.vdCommandLine.vdUserTextBox mUserText;
        private System.Windows.Forms.Label PromptText;
        private System.Windows.Forms.TextBox history;
        private vdDocument mDocument;
        /// <summary>
        /// List of commands
        /// </summary>
        private vdArray<Command> mcommands = null;
        /// <summary>
        /// The path of commadlist.txt
        /// </summary>
        private string mCommandsPath = "";
        /// <summary>
        /// The file name of commandlist.txt
        /// </summary>
        private string mCommandsFname = "";
        /// <summary>
        /// Assigns the commadnlist.txt from a flat file to a vdArray object
        /// </summary>
        /// <param name="path">the path of the command list</param>
        /// <param name="filename">the filename of the commands list</param>
        /// <returns>The commands list in a vdArray object</returns>
        [FileIOPermission(SecurityAction.Assert, AllLocalFiles = FileIOPermissionAccess.Read)]
        private vdArray<Command> LoadAllCommands(string path, string filename)
        {
            // Looks for the file name under path, or under the application base folder when path
            // is empty. If that file is missing it falls back to Commands.txt in the resources
            // directory, whatever filename was. It returns null only when that fallback cannot be
            // opened, after reporting the error to the document if one is selected.
            vdArray<Command> list = new vdArray<Command>();
            System.IO.StreamReader stream = null;
            string file = filename;
            if (path == "")
            {
                path = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
            // A trailing separator is needed before the bare file name is appended, e.g. "C:\App"
            // and "cmds.txt" give "C:\App\cmds.txt".
            if (!path.EndsWith(new string(System.IO.Path.DirectorySeparatorChar, 1)))
            {
                path += System.IO.Path.DirectorySeparatorChar;
            }

            // GetFileName drops any directory part of filename, so only path decides the folder.
            file = path + System.IO.Path.GetFileName(filename);
            if (System.IO.File.Exists(file))
            {
                // FileShare.ReadWrite lets the list be read while another process has it open for
                // writing.
                stream = new System.IO.StreamReader(System.IO.File.Open(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
            }
          else
          {
            file = filename;
            // The fallback ignores filename; the resource copy is always named Commands.txt.
            file = MiviTro.Serialize.Activator.GetResourcesDirectory() + "Commands.txt";
            try
            {
             stream = new System.IO.StreamReader(System.IO.File.Open(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
            }catch(Exception _e)
            {
              if (mDocument != null)
                mDocument.RaiseGenericError("LoadAllCommands", _e.Message);
              return null;
            }
          }

            string line = "";
            while (!stream.EndOfStream)
            {
                // Lines are trimmed first, so blank lines made of spaces and indented "//" lines
                // are skipped too.
                line = stream.ReadLine().Trim();
                if (line == "") continue;
                if (line.StartsWith("//")) continue;
                // Row format is MainCommand, Shortcut, DllName, Type, FunctionName. For example
                // "LINE, L, Cmds.dll, Cmds.Draw, Line" gives main "LINE" with alias "L". A row
                // with more than five fields is dropped by the default branch.
                string[] commData = line.Split(',');
                Command tmr = new Command();
                int index = 1;
                bool added = true;
                foreach (string st in commData)
                {
                    string str = st;
                    string strtrim = str.Trim();
                    switch (index++)
                    {
                        case 1:
                            tmr.MainCommand = strtrim;
                            break;
                        case 2:
                            // If an earlier row has the same main name (compared case-sensitively
                            // here), this row only adds its shortcut to that row and is not added
                            // itself. Its dll, type and function are ignored, so repeating a row
                            // is how a command gets several aliases.
                            bool exist = false;
                            foreach (Command comm in list)
                            {
                                if (comm.MainCommand == tmr.MainCommand)
                                {
                                    comm.ShortCuts.AddItem(strtrim);
									exist = true;
                                }
                            }
							if (!exist)
							{
                                // A new command with an empty shortcut gets no alias. The break
                                // only leaves the switch, so the remaining fields are still read.
                                if (strtrim != "")
                                {
                                    tmr.ShortCuts.AddItem(strtrim);
                                }
								else
									break;
							}
                            else
								added = false;
                            break;
                        case 3:
                            tmr.DllName = strtrim;
                            break;
                        case 4:
                            tmr.Type = strtrim;
                            break;
                        case 5:
                            tmr.FunctionName = strtrim;
                            break;
                        default:
                            added = false;
                            break;
                    }
                }
                // A row holding only a main name is kept as well; it carries no dll, type or
                // function.
                if (added)
                    list.AddItem(tmr);
            }
            stream.Close();
            return list;
        }
        /// <summary>
        /// Find Command
        /// </summary>
        /// <param name="command">the command</param>
        /// <returns>The vdCommandLine.Command otherwise null</returns>
        private Command FindCommand(string command)
        {
            // Matches case-insensitively against the main name, then against each shortcut, and
            // returns the first command in file order. Returns null when no list is loaded or
            // nothing matches.
            if (mcommands == null) return null;
            foreach (Command c in mcommands)
            {
                if (command.ToLower().Equals(c.MainCommand.ToLower()))
                {
                    return c;
                }
                else
                {
                    foreach (string s in c.ShortCuts)
                    {
                        if (command.ToLower().Equals(s.ToLower()))
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Executes a vdCommandLine.Command
        /// </summary>
        /// <param name="com">command</param>
        [ReflectionPermission(SecurityAction.Assert, Flags = ReflectionPermissionFlag.AllFlags)]
        private void ExecuteCommand(Command com)
        {
            if (com == null) return;
            // When the type name cannot be resolved directly, the dll named in the list is looked
            // for among the loaded assemblies, then loaded from the file the document resolves for
            // that name.
            Type type = Type.GetType(com.Type);
            if (type == null)
            {
                Assembly assem = null;
                try
                {
                    Assembly[] assems = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly assname in assems)
                    {
                        // The comparison is against the manifest module's file name, so DllName
                        // must match it as it appears on disk, e.g. "Cmds.dll".
                        if (assname.ManifestModule.Name == com.DllName)
                            assem = assname;
                    }
                    if (assem == null)
                    {
                        string str = com.DllName;
                        // Any exception here, including one from a missing document or file, ends
                        // in the generic load message.
                        mDocument.FindFile(com.DllName, out str);
                        assem = System.Reflection.Assembly.Load(System.Reflection.AssemblyName.GetAssemblyName(str));
                    }
                }
                catch
                {
                    goto resMsg;
                }
                if (assem == null)
                {
                    goto resMsg;
                }
                type = assem.GetType(com.Type, false);
                if (type == null) goto resMsg;
            }
            // GetMethod without binding flags finds only public methods. The method is invoked as
            // static with the document as its single argument.
            System.Reflection.MethodInfo miDoIt = type.GetMethod(com.FunctionName);
            if (miDoIt != null)
            {
                try
                {
                    // The command is recorded and echoed before the call, so an empty entry
                    // repeats it even if it throws.
                    mLastCommand = com.MainCommand;
                    history.AppendText("\r\n" + PromptText.Text + " " + com.MainCommand);
                    // With no selected document the command is echoed to history but not run.
                    if (mDocument != null)
                        miDoIt.Invoke(null, new Object[] { this.mDocument });
                }
                catch (Exception e)
                {
                    // Reflection wraps the command's own exception, so the inner message, when
                    // there is one, describes the actual failure.
                    MessageBox.Show((e.InnerException == null)? e.Message : e.InnerException.Message);
                }
                return;
            }
            resMsg:
            MessageBox.Show("Could Not Load Command From Dll");
        }
        /// <summary>
        /// Components must be disposed by the programmer
        /// </summary>
        /// <param name="disposing">true if you want to dispose components</param>
        protected override void Dispose(bool disposing)
        {
            // Detaching the document first removes the prompt and action-finish handlers it holds
            // on this control.
            if (disposing)
            {
                SelectDocument(null);

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Initilize MiviTro.Professional.CommandLine.vdCommandLine Component
        /// </summary>
        private void InitializeComponent()
        {
            this.CommnadLinePanel = new System.Windows.Forms.Panel();
            this.mUserText = new MiviTro.Professional.vdCommandLine.vdUserTextBox();
            this.PromptText = new System.Windows.Forms.Label();
            this.history = new System.Windows.Forms.TextBox();
            this.CommnadLinePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CommnadLinePanel
            // 
            this.CommnadLinePanel.Controls.Add(this.mUserText);
            this.CommnadLinePanel.Controls.Add(this.PromptText);
            this.CommnadLinePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CommnadLinePanel.Location = new System.Drawing.Point(0, 61);
            this.CommnadLinePanel.Name = "CommnadLinePanel";
            this.CommnadLinePanel.Size = new System.Drawing.Size(671, 22);
            this.CommnadLinePanel.TabIndex = 2;
            // 
            // mUserText
            // 
            this.mUserText.Location = new System.Drawing.Point(71, 0);
            this.mUserText.Name = "mUserText";
            this.mUserText.Size = new System.Drawing.Size(597, 20);
            this.mUserText.TabIndex = 1;
            // 
            // PromptText
            // 
            this.PromptText.AutoSize = true;
            this.PromptText.Location = new System.Drawing.Point(5, 4);
            this.PromptText.Name = "PromptText";
            this.PromptText.Size = new System.Drawing.Size(57, 13);
            this.PromptText.TabIndex = 0;
            this.PromptText.Text = "Command:";
            // 
            // history
            // 
            this.history.BackColor = System.Drawing.SystemColors.Window;
            this.history.Dock = System.Windows.Forms.DockStyle.Fill;
            this.history.Location = new System.Drawing.Point(0, 0);
            this.history.Multiline = true;
            this.history.Name = "history";
            this.history.ReadOnly = true;
            this.history.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.history.Size = new System.Drawing.Size(671, 61);
            this.history.TabIndex = 3;
            this.history.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.history_PreviewKeyDown);
            // 
            // vdCommandLine
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.history);
            this.Controls.Add(this.CommnadLinePanel);
            this.Name = "vdCommandLine";
            this.Size = new System.Drawing.Size(671, 83);
            this.CommnadLinePanel.ResumeLayout(false);
            this.CommnadLinePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Static, so every command line instance shares it. vdProcessKeyMessage clears it around
        /// each dispatch, and UserText_KeyDown sets it from the document's answer.
        /// </summary>
        private static bool mParsed = false;
        private bool mProcessKeyMessages = true;
        private CommandExecuteEventHandler CommandExecuteHandler;
        private UserTextEnterPressedEventHandler UserTextEnterPressedHandler;
        public event CommandExecuteEventHandler CommandExecute
        {
            // Synchronized accessors lock the instance, so concurrent subscribe and unsubscribe
            // calls do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                CommandExecuteHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                CommandExecuteHandler -= value;
            }
        }
        public event UserTextEnterPressedEventHandler UserTextEnterPressed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                UserTextEnterPressedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                UserTextEnterPressedHandler -= value;
            }
        }
        public vdCommandLine()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Each assignment references a Dump class in another library, so those assemblies are
            // needed by the time the control is constructed.
            MiviTro.Actions.Dump.StartUp = true;
            MiviTro.Generics.Dump.StartUp = true;
            MiviTro.Geometry.Dump.StartUp = true;
            MiviTro.Render.Dump.StartUp = true;
            MiviTro.Serialize.Dump.StartUp = true;
            MiviTro.WinMessages.Dump.StartUp = true;
            MiviTro.Professional.Dump.StartUp = true;
            // Enter and Escape are handled on KeyDown because vdUserTextBox drops their character
            // messages.
            mUserText.KeyDown += new KeyEventHandler(UserText_KeyDown);
        }
        /// <summary>
        /// Gets or sets whether key messages passed up by the window procedure are processed
        /// </summary>
        public bool ProcessKeyMessages
        {
            get { return mProcessKeyMessages; }
            set
            {
                mProcessKeyMessages = value;
            }
        }
        /// <summary>
        /// Get the history textbox
        /// </summary>
        public TextBox History
        {
            get { return history; }
        }
        /// <summary>
        /// Get the textbox of the command line
        /// </summary>
        public TextBox UserText
        {
            get { return mUserText; }
        }
        /// <summary>
        /// Execures the OnCommandExecute
        /// </summary>
        /// <param name="command">the command</param>
        /// <param name="isDefaultImplemented">true if there is an implementation for this command</param>
        /// <returns>true if the command was execute</returns>
        private bool OnCommandExecute(string command, bool isDefaultImplemented)
        {
            bool success = false;
            // success stays false unless a handler sets it. All handlers share the same ref
            // variable, so the last assignment wins.
            if (CommandExecuteHandler != null) CommandExecuteHandler(command, isDefaultImplemented, ref success);
            return success;
        }
        /// <summary>
        /// Handles the Enter and Escape keys of the user textbox
        /// </summary>
        private void UserText_KeyDown(object sender, KeyEventArgs e)
        {
            // The Enter-pressed handler may rewrite the text before it is used.
            if (e.KeyCode == Keys.Return)
            {
                if (UserTextEnterPressedHandler != null)
                {
                    UserTextEnterPressedEventArgs args = new UserTextEnterPressedEventArgs();
                    args.UsertText = mUserText.Text;
                    UserTextEnterPressedHandler(this, args);
                    mUserText.Text = args.UsertText;
                }
                string text = mUserText.Text;
                text = text.Trim();
                // With more than one overall active action, the text goes to the document as
                // action input instead of being looked up as a command. mParsed records whether
                // the document accepted it.
                if (mDocument != null && mDocument.ActiveLayOut.OverAllActiveActions != null && mDocument.ActiveLayOut.OverAllActiveActions.Count > 1)
                {
                    ClearUsertext();
                    mParsed = mDocument.SendCommandActionString(text);
                    return;
                }
                ExecuteCommand(text);
                return;
            }
            // Escape is logged as cancelled only when exactly one action is active; in every other
            // state it does nothing here.
            if (e.KeyCode == Keys.Escape && mDocument != null && mDocument.ActiveLayOut.OverAllActiveActions != null && mDocument.ActiveLayOut.OverAllActiveActions.Count == 1)
            {
                history.AppendText("\r\n" + PromptText.Text + mUserText.Text + "*Cancel*");
                ClearUsertext();
            }
        }
        /// <summary>
        /// Clears the text of the user textbox
        /// </summary>
        private void ClearUsertext()
        {
            mUserText.Text = "";
        }
        /// <summary>
        /// Places the user textbox next to the prompt text
        /// </summary>
        private void ResizeItems()
        {
            // Fills the panel after a 5 pixel gap behind the prompt. For example, a 671 wide panel
            // with a 57 wide prompt at x 5 gives a box 604 wide at x 67.
            mUserText.Size = new Size(CommnadLinePanel.Width - PromptText.Width - 10, mUserText.Size.Height);
            mUserText.Location = new Point(PromptText.Location.X + PromptText.Width + 5, mUserText.Location.Y);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeItems();
        }
        /// <summary>
        /// Passes the keys pressed in the history textbox to the command line
        /// </summary>
        private void history_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys typed while the history box has focus are forwarded through vdProcessKeyMessage
            // with their key code, so they reach the user text box.
            System.Windows.Forms.Message message = new System.Windows.Forms.Message();
            message.HWnd = this.Handle;
            message.Msg = 0x100;
            message.WParam = new System.IntPtr((int)e.KeyCode);
            vdProcessKeyMessage(ref message);
        }
        /// <summary>
        /// mimics the OnActionFinish of the vdDocument object
        /// </summary>
        private void mDocument_ActionFinish(object sender, object baction)
        {
            // Assumes sender is a vdDocument and baction a BaseAction. A cancelled action, or one
            // with no value, is logged as *Cancel*. Point results are logged only while the action
            // is still waiting for a point.
            BaseAction action = baction as BaseAction;
            vdDocument doc = sender as vdDocument;
            string history_string = "";
            if (action.Cancelled || action.Value == null)
            {
                history_string = "*Cancel*";
            }
            else
            {
                history_string = action.GetValueString(doc.lunits, doc.aunits);
            }
            if (!action.WaitingPoint && action.Value is gPoint)
                return;
            history.AppendText("\r\n" + PromptText.Text + " " + history_string);
        }
        /// <summary>
        /// mimics the OnPropmpt event of vdDocument object
        /// </summary>
        private void CommandAction_OnPrompt(object sender, ref string promptstr)
        {
            // A prompt starting with a line break is a history message and is appended there.
            // Anything else, including null, replaces the prompt label, and the box is
            // repositioned to fit the label's new width.
            if (promptstr != null)
            {
                if (promptstr.StartsWith("\r\n"))
                {
                    history.AppendText(promptstr);
                    return;
                }
            }
            PromptText.Text = promptstr;
            ResizeItems();
        }
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            bool res = base.ProcessCmdKey(ref msg, keyData);
            return res;
        }
        /// <summary>
        /// Sends the key code straight to the user text box with a zero lParam. It skips the
        /// visibility and ProcessKeyMessages checks made by vdProcessKeyMessage.
        /// </summary>
        public void ProcessKeyDownMessage(int KeyCode)
        {
            MessageManager.MSG message;
            message = new MessageManager.MSG();
            message.hwnd = mUserText.Handle;
            message.lParam = IntPtr.Zero;
            message.message = 0x100;
            message.wParam = new System.IntPtr(KeyCode);
            MessageManager.TranslateAndDispatchMessage(ref message);
        }
        /// <summary>
        /// The window procedure must call this method to pass up messages.
        /// </summary>
        /// <param name="msg">the windows message</param>
        /// <returns>true if the message processed</returns>
        public bool vdProcessKeyMessage(ref System.Windows.Forms.Message msg)
        {
            // Returns false without changing msg when the control is hidden, when
            // ProcessKeyMessages is off, or when msg already targets the text box. The last check
            // keeps a message from being redirected again.
            if (!Visible) return false;
            if (!mProcessKeyMessages) return false;
            if (msg.HWnd == mUserText.Handle) return false;
            // The caller's message is readdressed to the text box, so the caller sees the new
            // handle after this returns.
            msg.HWnd = mUserText.Handle;
            MessageManager.MSG message;
            message = new MessageManager.MSG();
            message.hwnd = mUserText.Handle;
            message.lParam = msg.LParam;
            message.message = msg.Msg;
            message.wParam = msg.WParam;
            // Clearing before and after the dispatch stops a value left from another key from
            // setting Result. Result 1 tells the caller the document took the text as action
            // input.
            mParsed = false;
            MessageManager.TranslateAndDispatchMessage(ref message);
            if (mParsed)
            {
                msg.Result = new IntPtr(1);
            }
            mParsed = false;
            return true;
        }
        /// <summary>
        /// UnLoad all commands from memory
        /// </summary>
        public void UnLoadCommands()
        {
            // Clearing the remembered path and name makes the next LoadCommands read the file
            // again, even with the same arguments.
            mcommands = null;
            mCommandsPath = "";
            mCommandsFname = "";
        }
        /// <summary>
        /// Load Commands from a file
        /// </summary>
        /// <param name="path"> the path of the commandlist.txt</param>
        /// <param name="filename">the filename of commandlist.txt</param>
        /// <returns>true if it was OK</returns>
        public bool LoadCommands(string path, string filename)
        {
            // Same path and file name, compared ignoring case, skip reloading while a list is
            // held. A failed load sets the list to null, so FindCommand matches nothing until a
            // later load succeeds.
            if (mcommands != null)
                if ((string.Compare(path, mCommandsPath, true) == 0 && string.Compare(filename, mCommandsFname, true) == 0))
                    return true;
            mcommands = LoadAllCommands(path, filename);
            if (mcommands != null)
            {
                // The arguments are stored as given, not the resolved file, so a fallback to
                // Commands.txt is remembered under the requested names.
                mCommandsPath = path;
                mCommandsFname = filename;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the vdDocument if it exists or NULL
        /// </summary>
        /// <returns>returns a child of vdDocument or NULL</returns>
        public object GetSelectedDocument()
        {
            return mDocument;
        }

        /// <summary>
        /// Assigns the document with which the command line will communicate
        /// </summary>
        /// <param name="Document">is the document to select</param>
        public void SelectDocument(object Document)
        {
            // Anything that is not a vdDocument acts like null and only detaches. Handlers come
            // off the old document before switching, so reselecting the same document does not
            // subscribe twice. The new document is then asked for the "Command:" prompt, which
            // comes back through OnPrompt.
            vdDocument doc = Document as vdDocument;
            if (mDocument != null)
            {
                mDocument.OnPrompt -= new MiviTro.Professional.vdObjects.vdDocument.PromptEventHandler(this.CommandAction_OnPrompt);
                mDocument.ActionFinish -= new MiviTro.Professional.vdObjects.vdDocument.ActionFinishEventHandler(this.mDocument_ActionFinish);
            }
            mDocument = doc;
            ClearUsertext();
            if (mDocument == null) return;
            mDocument.OnPrompt += new MiviTro.Professional.vdObjects.vdDocument.PromptEventHandler(this.CommandAction_OnPrompt);
            mDocument.ActionFinish += new MiviTro.Professional.vdObjects.vdDocument.ActionFinishEventHandler(this.mDocument_ActionFinish);            
            mDocument.CommandAction.Prompt("Command:");
        }
        /// <summary>
        /// Window Proc
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // lParam holds the BSTR allocated in PostExecuteCommand and is freed here exactly
            // once. The same message must therefore never be posted or sent again by other code.
            base.WndProc(ref m);
            if (m.Msg == commandExecute)
            {
                string command = Marshal.PtrToStringBSTR(m.LParam);
                Marshal.FreeBSTR(m.LParam);
                ExecuteCommand(command);
            }
        }
        /// <summary>
        /// Post Executes a command. This function uses lParam for information and thus must not 
        /// be resend by the user
        /// </summary>
        /// <param name="command">the command to exectue</param>
        public void PostExecuteCommand(string command)
        {
            // Ownership of this BSTR passes to the posted message; WndProc frees it.
            IntPtr lparam = Marshal.StringToBSTR(command);
            MessageManager.PostMessage(this.Handle, commandExecute, IntPtr.Zero, lparam);
        }
        /// <summary>
        /// Execuses a command. 
        /// This is a helper method to execute a command. In offect this methods is hooked up to the 
        /// User enter text into the command line
        /// </summary>
        /// <param name="command">the command to execute</param>
        public void ExecuteCommand(string command)
        {
            // An empty entry repeats the last command. Handlers see the main name when the lookup
            // succeeds, e.g. "LINE" for the alias "L". When a handler reports success, the typed
            // text rather than the main name becomes the last command.
            if ((command == "") && (mLastCommand != null))
                command = mLastCommand;
            ClearUsertext();
            Command com = FindCommand(command);
            if (OnCommandExecute(com != null && com.MainCommand != "" ? com.MainCommand : command, com != null))
            {
                mLastCommand = command;
                return;
            }
            else if (com != null)
            {
                ExecuteCommand(com);
                return;
            }
            // Reached only when no handler claimed the command and no list entry matched it.
            history.AppendText("\r\n Unknown Command!!! " + command);
        }
        private string mLastCommand;
        /// <summary>
        /// Executes a complete command line 
        /// </summary>
        /// <param name="fullcommandline">the command line</param>
        public void ExecuteCommandEx(string fullcommandline)
        {
            // Parses one row in the command-list format and runs it directly, without the loaded
            // list or the CommandExecute event. Unlike the file parser, fields after the fifth are
            // ignored and an empty shortcut is kept.
            if (fullcommandline == "") return;
            if (fullcommandline.StartsWith("//")) return;
            string[] commData = fullcommandline.Split(',');
            Command tmr = new Command();
            int index = 1;
            foreach (string st in commData)
            {
                string str = st;
                string strtrim = str.Trim();
                switch (index++)
                {
                    case 1:
                        tmr.MainCommand = strtrim;
                        break;
                    case 2:
                        tmr.ShortCuts.AddItem(strtrim);
                        break;
                    case 3:
                        tmr.DllName = strtrim;
                        break;
                    case 4:
                        tmr.Type = strtrim;
                        break;
                    case 5:
                        tmr.FunctionName = strtrim;
                        break;
                    default:
                        break;
                }
            }
            ExecuteCommand(tmr);
        }
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // Open the CLSID\\{guid} key for write access
            string sKeyName = @"CLSID\" + t.GUID.ToString("B");
            // The CLSID key is opened, not created, so it must already exist when this runs. The
            // values and category ids below are written as given.
            Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKeyName, true);
            // And create the 'Control' key -
            // this allows it to show up in 
            // the ActiveX control container 
            k.CreateSubKey("Control").Close();
            Microsoft.Win32.RegistryKey Miscstatus = k.CreateSubKey("MiscStatus");
            Miscstatus.SetValue("", "131473");
            Microsoft.Win32.RegistryKey an = Miscstatus.CreateSubKey("1");
            int dd = 131457;
            an.SetValue("", dd, Microsoft.Win32.RegistryValueKind.DWord);
            Miscstatus.Close();
            an.Close();
            Microsoft.Win32.RegistryKey iserver = k.CreateSubKey("InprocServer32");
            // The in-process server is mscoree.dll in the system directory, so the runtime hosts
            // the managed class.
            iserver.SetValue("", Environment.SystemDirectory + @"\mscoree.dll");
            iserver.Close();
            Microsoft.Win32.RegistryKey typelib = k.CreateSubKey("TypeLib");
            Guid g = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
            typelib.SetValue("", g.ToString("B"));
            typelib.Close();
            Microsoft.Win32.RegistryKey version = k.CreateSubKey("Version");
            Version ver = t.Assembly.GetName().Version;
            string str = String.Format("{0}.{1}", ver.Major, ver.Minor);
            version.SetValue("", str);
            version.Close();

            Microsoft.Win32.RegistryKey icategories = k.CreateSubKey("Implemented Categories");
            icategories.CreateSubKey("{40FC6ED4-2438-11CF-A3DB-080036F12502}").Close();
            icategories.CreateSubKey("{7DD95801-9882-11CF-9FA9-00AA006C42C4}").Close();
            icategories.CreateSubKey("{7DD95802-9882-11CF-9FA9-00AA006C42C4}").Close();

            icategories.Close();
            k.Close();
        }
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            string sKeyName = @"CLSID\" + t.GUID.ToString("B");
            Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKeyName, true);
            // Does nothing when the CLSID key is absent.
            if (k == null)
                return;
            k.DeleteSubKeyTree("Control");
            k.DeleteSubKeyTree("MiscStatus");
            k.DeleteSubKeyTree("TypeLib");
            k.DeleteSubKeyTree("Version");
            k.DeleteSubKeyTree(@"Implemented Categories\{40FC6ED4-2438-11CF-A3DB-080036F12502}");
            k.DeleteSubKeyTree(@"Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}");
            k.DeleteSubKeyTree(@"Implemented Categories\{7DD95802-9882-11CF-9FA9-00AA006C42C4}");
        }
    }
    /// <summary>
    /// is raised before a command is executed. This event has a two way communication.
    /// pass true value to parameter success to declare that you have overridden the 
    /// command yourself and you don't need the vdCommandLine to execute the default behaivior.
    /// </summary>
    [ComVisible(false)]
    public delegate void CommandExecuteEventHandler(string commandname, bool isDefaultImplemented, ref bool success);
    /// <summary>
    /// is raised when the user enters a text into textbox, and pressed enter
    /// </summary>
    [ComVisible(false)]
    public delegate void UserTextEnterPressedEventHandler(object sender,UserTextEnterPressedEventArgs e);
    /// <summary>
    /// Eventargs passed in usertextenterpressed event
    /// </summary>
    [ComVisible(true),]
    public class UserTextEnterPressedEventArgs : EventArgs
    {
        private string mUsertText;
        /// <summary>
        /// The text the user entered into command line
        /// </summary>
        public string UsertText
        {
            get { return mUsertText; }
            set { mUsertText = value; }
        }
    }
    /// <summary>
    /// Interface of vdcommandline control. The assigned guid of this interface is {6F010376-3C93-48ec-B02E-4F91668631A4}
    /// </summary>
    [ComVisible(true),Guid("6F010376-3C93-48ec-B02E-4F91668631A4")]
    public interface IvdCommandLine
    {
        /// <summary>
        /// Selects a vdDocument to connect with the active command line control
        /// </summary>
        /// <param name="Document">is the document to select</param>
        [DispId(1)]
        void SelectDocument([MarshalAs(UnmanagedType.IDispatch)] object Document);
        /// <summary>
        /// UnLoad all commands from memory
        /// </summary>
        [DispId(2)]
        void UnLoadCommands();
        /// <summary>
        /// Load Commands from a file
        /// </summary>
        /// <param name="path"> the path of the commandlist.txt</param>
        /// <param name="filename">the filename of commandlist.txt</param>
        /// <returns>true if it was OK</returns>
        [DispId(3)]
        bool LoadCommands(string path, string filename);
        /// <summary>
        /// Post Executes a command. This function uses lParam for information and thus must not 
        /// be resend by the user
        /// </summary>
        /// <param name="command">the command to exectue</param>
        [DispId(4)]
        void PostExecuteCommand(string command);
        /// <summary>
        /// Execuses a command. 
        /// This is a helper method to execute a command. In offect this methods is hooked up to the 
        /// User enter text into the command line
        /// </summary>
        /// <param name="command">the command to execute</param>

        [DispId(5)]
        void ExecuteCommand(string command);
        /// <summary>
        /// Returns the vdDocument if it exists or NULL
        /// </summary>
        /// <returns>returns a child of vdDocument or NULL</returns>

        [DispId(6)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetSelectedDocument();

        [DispId(7)]
        void ProcessKeyDownMessage(int KeyCode);
    }
    /// <summary>
    /// Dispatch-only source interface named by ComSourceInterfaces. COM clients sink CommandExecute
    /// through it, matched to the event of that name.
    /// </summary>
    [ComVisible(true), Guid("1365AE6B-74C0-46a0-A0B7-34094AB67B04"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IvdCommandLineEvents
    {
        [DispId(1)]
        void CommandExecute(string commandname, bool isDefaultImplemented, ref bool success);
    }
}
