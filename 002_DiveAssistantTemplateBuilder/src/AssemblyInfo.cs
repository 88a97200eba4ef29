// log4net reads its settings (the "File" logger's appender) from the program's .config file.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
