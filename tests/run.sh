#!/usr/bin/env bash
# Builds the tool and the Excel stand-in, then runs the tool as its users do.
cd "$(dirname "$0")/.." || exit 1
dotnet build src/priteMex.csproj -v q -nologo || exit 1
gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c || exit 1
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
passed=0 failed=0
check() { if "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi; }
tool() { LD_LIBRARY_PATH=stubs mono src/bin/Debug/net48/priteMex.exe "$@"; }

converts() {
    printf 'Fruit,Count\nQuince,42\nMedlar,17\n' > "$work/book.csv"
    tool "$work/book.csv" "$work/book.pdf" && pdftotext "$work/book.pdf" - | tr -s ' \n' ' ' | grep -q 'Fruit Count Quince 42 Medlar 17'
}
usage() {
    local before out status
    before=$(ls "$work")
    out=$(tool "$work/book.csv")
    status=$?
    [ $status -eq 1 ] && grep -q 'Usage : priteMex infile outfile' <<< "$out" && [ "$(ls "$work")" = "$before" ]
}
missing_input() { ! tool "$work/none.csv" "$work/none.pdf" 2> /dev/null && [ ! -e "$work/none.pdf" ]; }

check "a spreadsheet becomes a PDF of its cells" converts
check "one argument prints the usage and exits 1" usage
check "a missing input fails and writes no PDF" missing_input
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
