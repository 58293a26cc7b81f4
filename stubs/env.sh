# Sourced by start.sh and node.sh: the environment that runs the Platform Remover on Linux under
# Mono with the stand-ins of this folder. Mono's registry lives in stubs/bin/registry, where the
# ArchestrA Logger's InstallPath names this folder's bin/ (the stand-in LoggerDLL.dll and its
# LoggerDLL.log); the Event Log fallback goes to Mono's local event log in stubs/bin/eventlog;
# MONO_IOMAP=all lets the code's backslash paths work.
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
export MONO_REGISTRY_PATH=$stubs/bin/registry
export MONO_EVENTLOG_TYPE=local:$stubs/bin/eventlog
export MONO_IOMAP=all
logger_key=$MONO_REGISTRY_PATH/LocalMachine/software/wow6432node/archestra/framework/logger
mkdir -p "$logger_key"
printf '<values>\n<value name="InstallPath"\ntype="string">%s/bin/</value>\n</values>\n' "$stubs" > "$logger_key/values.xml"
