U=http://127.0.0.1:8080
check() { [[ "$1" == *$2* ]] && ((++pass)) || { ((++fail)); echo "FAIL: $2 not in: $1"; }; }
login() { curl -s -b /tmp/jar -c /tmp/jar -d "action=doLogin&id=$1&pwd=$2" $U/index.aspx; }
for u in 'Admin 20000101 29991231' 'later 29990101 29991231' 'zero 0 29991231' 'old 20000101 20001231'; do
    set -- $u; make -s adduser ID=$1 PASS=pw1 START=$2 END=$3
done

check "$(curl -s --retry 6 --retry-connrefused $U/index.aspx)" 'url="/index.aspx"*資料傳輸系統'
check "$(login nobody pw1)$(login admin pw1)" '"wrongID"*"wrongID"'
check "$(login Admin pw2)" '"wrongPWD"'
check "$(login later pw1)$(login zero pw1)" '"didNotActivate"*"didNotActivate"'
check "$(login old pw1)" '"expired"'
check "$(login Admin pw1)" 'True*/Common/main.aspx'
check "$(curl -s -b /tmp/jar $U/Common/main.aspx)" 已登入
rm /tmp/jar
check "$(curl -sL -b /tmp/jar -c /tmp/jar $U/Common/main.aspx)" "localizedValue('notLogin'"
echo "$((pass)) passed, $((fail)) failed"
((!fail))
