#!/bin/bash
# Builds the device stand-ins (see README) into out/ as the shared objects Mono's DllImport probing finds next to
# ElvaVia.dll: for "cmmsdk.dll" Mono loads libcmmsdk.so, for "WelredexEcatSdk.Dll" libWelredexEcatSdk.Dll.so.
set -e
cd "$(dirname "$0")"
OUT=${1:-out}
mkdir -p "$OUT"
cc() { gcc -shared -fPIC -O1 -Wl,-Bsymbolic -Wall -Wno-unused-function -o "$OUT/$1" "${@:2}"; }
for src in *.c; do
  case "$src" in
    cmm.c)      cc libcmmsdk.so cmm.c ;;
    ceip.c)     cc libceSDKDLL.so ceip.c ;;
    nemo.c)     cc libWelredexRTEX.so    -DNEMO_RTEX    nemo.c
                cc libWelredexMLink2.so  -DNEMO_MLINK2  nemo.c
                cc libWelredexMLink3.so  -DNEMO_MLINK3  nemo.c
                cc libWelredexSSCNET3.so -DNEMO_SSCNET3 nemo.c ;;
    ecat.c)     cc libWelredexEcatSdk.Dll.so ecat.c -Wl,-z,nodelete ;;   # its process data thread outlives an unload
    softecat.c) cc libWelredexSWEcatSdk.so softecat.c ;;
    daq_sd.c)   cc libWelredexDll.so daq_sd.c ;;
    daq_lx.c)   cc libWelredexDasLx.so daq_lx.c ;;
    dx.c)       cc libWelredexDXDll.so dx.c; cp "$OUT/libWelredexDXDll.so" "$OUT/libWelredexDxDll.dll.so" ;;
    cnet.c)     cc libCNETSDK.so cnet.c ;;
    kernel32.c) cc libkernel32.so kernel32.c ;;
  esac
done
