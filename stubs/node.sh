#!/usr/bin/env bash
# Lays out a stand-in ArchestrA node for the Platform Remover to remove, in the environment of
# env.sh: the keys HKLM\SOFTWARE\Wow6432Node\ArchestrA\Framework\Platform and ...\ClusterInformation
# in Mono's registry, each holding a value; the SMC node list NodeListManager.cfg under
# CommonApplicationData\ArchestrA\SMC (/usr/share under Mono); and running stand-in aaBootstrap and
# aaEngine processes (copies of sleep under those names).
set -e
source "$(dirname "${BASH_SOURCE[0]}")/env.sh"
framework=$MONO_REGISTRY_PATH/LocalMachine/software/wow6432node/archestra/framework
for key in platform clusterinformation; do
    mkdir -p "$framework/$key"
    printf '<values>\n<value name="Node"\ntype="string">stand-in %s</value>\n</values>\n' "$key" > "$framework/$key/values.xml"
done
mkdir -p /usr/share/ArchestrA/SMC
echo "stand-in SMC logger node list" > /usr/share/ArchestrA/SMC/NodeListManager.cfg
mkdir -p "$stubs/bin/node"
for process in aaBootstrap aaEngine; do
    cp "$(command -v sleep)" "$stubs/bin/node/$process"
    setsid "$stubs/bin/node/$process" infinity < /dev/null > /dev/null 2>&1 &
done
